using System.Collections;
using System.Collections.Generic;
using System.Text;
using TelraTia.Configurations.JSON;
using UnityEngine;

namespace TelraTia.Settings.Credits
{
	[CreateAssetMenu(fileName = "CreditsConfiguration", menuName = "ScriptableObjects/Settings/CreditsConfiguration", order = 0)]
	public class CreditsConfiguration : Configurations.DynamicConfiguration
	{
		protected override string Key { get { return ROOT_KEY; } }

		public string Content
		{
			get { return m_Content; }
		}

		protected override void LoadFromJsonFile(JsonUtilities.JSONFile jsonFile)
		{
			if (jsonFile != null)
			{
				m_Content = GetContent(jsonFile, ROOT_KEY);
			}
		}

		private static string GetContent(JsonUtilities.JSONFile jsonFile, string configKey)
		{
			StringBuilder contentBuilder = new StringBuilder();
			if (jsonFile != null && jsonFile.ContainsKey(configKey))
			{
				// If the root value is not a JSON object, nothing is built and Content stays
				// empty.
				Hashtable creditsEntries = jsonFile.GetObjectValue(configKey, null) as Hashtable;

				if (creditsEntries != null)
				{
					IDictionary<string, TitledList> sections = GetSections(creditsEntries);

					if (sections != null)
					{
						// Dictionary enumeration order is not guaranteed, so the section order on
						// screen may not follow the JSON.
						foreach (KeyValuePair<string, TitledList> kvp in sections)
						{
							TitledList section = kvp.Value;

							if (section != null)
							{
								string sectionContent = GetSectionContent(section);

								if (!string.IsNullOrEmpty(sectionContent))
								{
									// A non-empty section already ends in one newline, so this
									// makes two before the spacer line.
									contentBuilder.AppendFormat("{0}\n", sectionContent);   // this has an extra \n added automatically
									// The spacer line is a single space rather than an empty line;
									// the UI's text padding turns it into extra gap between
									// sections.
									contentBuilder.Append(" \n");   // need to add a space before new lines in UI combined with text padding settings to fake spacing
								}
							}
						}
					}
				}
			}

			string content = contentBuilder.ToString();
			// Leading and trailing newlines are stripped, so the text never opens or closes on a
			// blank line; the " \n" spacer lines start with a space and are not removed by this
			// trim.
			content = content.Trim('\n');
			return content;
		}

		private static string GetSectionContent(TitledList teamsSection)
		{
			StringBuilder contentBuilder = new StringBuilder();
			if (teamsSection != null)
			{
				IList<TitledList> groups = GetListOfTitledLists(teamsSection);

				foreach (TitledList group in groups)
				{
					if (!string.IsNullOrEmpty(group.Name))
					{
						contentBuilder.AppendFormat("{0}\n\n", group.Name);   // this has an extra \n added automatically
					}

					// Group entries must be Hashtables; any other element type throws
					// InvalidCastException in this foreach.
					foreach (Hashtable teamsSectionHashtable in group.Entries)
					{
						TitledList teamsSectionEntry = new TitledList(teamsSectionHashtable);
						if (!string.IsNullOrEmpty(teamsSectionEntry.Name))
						{
							contentBuilder.AppendFormat("{0}\n", teamsSectionEntry.Name);  // this has an extra \n added automatically
						}

						foreach (string memberName in teamsSectionEntry.Entries)
						{
							contentBuilder.AppendFormat("{0}\n", memberName);      // this has an extra \n added automatically
						}

						contentBuilder.Append("\n");    // padding done with a single \n 
					}

					// Together with the newline after the last entry, this leaves two blank lines
					// after each group.
					contentBuilder.Append("\n");   // and with the extra \n added automatically this results in 2 line spaces after each group
				}

				contentBuilder.Append("\n");   // add a section spacer
			}

			string sectionContent = contentBuilder.ToString();
			sectionContent = sectionContent.Trim('\n');
			// Trimming drops all trailing newlines, and one is put back here so that the caller's
			// "{0}\n" leaves exactly two newlines after each section.
			sectionContent = string.Format("{0}\n", sectionContent);		// add back 1 \n so we have 2 new lines between strings

			return sectionContent;
		}

		private static IDictionary<string, TitledList> GetSections(Hashtable creditsEntries)
		{
			IDictionary<string, TitledList> sections = new Dictionary<string, TitledList>();

			foreach (DictionaryEntry kvp in creditsEntries)
			{
				string key = kvp.Key as string;
				ArrayList entries = kvp.Value as ArrayList;

				if (!string.IsNullOrEmpty(key) && entries != null)
				{
					TitledList teamsSection = new TitledList(key, entries);
					// Keys come from one Hashtable, so they are unique and Add cannot throw on a
					// duplicate.
					sections.Add(key, teamsSection);
				}
			}

			return sections;
		}

		private static IList<TitledList> GetListOfTitledLists(TitledList section)
		{
			List<TitledList> titledLists = new List<TitledList>();

			if (section != null)
			{
				foreach (Hashtable teamHashtable in section.Entries)
				{
					TitledList teamSection = new TitledList(teamHashtable);
					titledLists.Add(teamSection);
				}
			}

			return titledLists.ToArray();
		}

		#region Constants

		private const string DATA_SERVER_CLIENT_KEY = "Credits";
		private const string ROOT_KEY = "Credits";

		#endregion

		#region Private Variables

		private string m_Content = string.Empty;

		#endregion
	}
}
