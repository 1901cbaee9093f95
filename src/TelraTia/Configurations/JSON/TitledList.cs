using System.Collections;

namespace TelraTia.Configurations.JSON
{
	/// <summary>
	/// A named list read from JSON: { "Name": "...", "Entries": [ ... ] }.
	/// </summary>
	public class TitledList
	{
		#region Constants

		private const string NAME_KEY = "Name";
		private const string ENTRIES_KEY = "Entries";

		#endregion

		#region Private Variables

		private string m_Name;
		private ArrayList m_Entries;

		#endregion

		public TitledList(string name, ArrayList entries)
		{
			m_Name = name;
			m_Entries = entries ?? new ArrayList();
		}

		public TitledList(Hashtable table)
			: this(table[NAME_KEY] as string, table[ENTRIES_KEY] as ArrayList)
		{
		}

		public string Name
		{
			get { return m_Name; }
		}

		public ArrayList Entries
		{
			get { return m_Entries; }
		}
	}
}
