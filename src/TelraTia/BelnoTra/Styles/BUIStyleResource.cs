using UnityEngine;

namespace TelraTia.BelnoTra.Styles
{
	/// <summary>
	/// Style asset: the colours the stylable components take.
	/// </summary>
	public class BUIStyleResource : ScriptableObject
	{
		#region Inspector

		[SerializeField]
		private Color m_PrimaryColor = Color.white;

		[SerializeField]
		private Color m_NeutralColor = Color.white;

		#endregion // Inspector

		#region Properties

		public Color PrimaryColor
		{
			get { return m_PrimaryColor; }
		}

		public Color NeutralColor
		{
			get { return m_NeutralColor; }
		}

		#endregion // Properties
	} // End of Class .::. BUIStyleResource
}
