using System;

namespace Advertisement
{
	/// <summary>
	/// One handler per ad network (T), made on first use. The network's wrapper hands it the
	/// entries of its ad configuration, best priority first.
	/// </summary>
	public class AdHandler<T> where T : AdHandler<T>, new()
	{
		private static T m_Instance;

		public static T Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new T();
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// Reports the result to the caller; the callback is optional.
		/// </summary>
		protected static void Report(Action<bool> callback, bool result)
		{
			if (callback != null)
			{
				callback(result);
			}
		}
	}
}
