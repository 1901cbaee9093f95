using UnityEngine;

namespace TelraTia.BelnoTra
{
	/// <summary>
	/// Button effect carrying the flow action its button runs.
	/// </summary>
	public class FlowButtonEffect : BUIButtonEffect
	{
		#region Inspector

		[SerializeField]
		private string m_Action;

		#endregion // Inspector

		#region Properties

		public string Action
		{
			get { return m_Action; }
			set { m_Action = value; }
		}

		#endregion // Properties
	} // End of Class .::. FlowButtonEffect
}
