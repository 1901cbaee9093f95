/*
 * Turns one parsed JSON hashtable into a help entry, copying its answer and question text and the
 * platform names it lists.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelraTia.Settings.Help.JSON
{
	public class QuestionAnswerPair
	{
		#region Properties

		public List<string> Platforms
		{
			get { return m_Platforms; }
			set { m_Platforms = value; }
		}

		public string Answer
		{
			get { return m_Answer; }
			set { m_Answer = value; }
		}


		public string Question
		{
			get { return m_Question; }
			set { m_Question = value; }
		}

		#endregion

		#region Constructors

		public QuestionAnswerPair(Hashtable hashtable)
		{
			// A missing key or a non-string value gives an empty string, so Answer and Question
			// start out non-null.
			m_Answer = (hashtable[Keys.ANSWER] as string) ?? string.Empty;
			m_Question = (hashtable[Keys.QUESTION] as string) ?? string.Empty;

			ArrayList platforms = hashtable[Keys.PLATFORMS] as ArrayList;

			if (platforms != null)
			{
				// Null or empty platform names are dropped, while duplicates are kept in their
				// listed order.
				foreach (string platformName in platforms)
				{
					if (!string.IsNullOrEmpty(platformName))
					{
						m_Platforms.Add(platformName);
					}
				}
			}
		}

		#endregion

		#region Private Types

		private static class Keys
		{
			public const string ANSWER = "Answer";
			public const string PLATFORMS = "Platforms";
			public const string QUESTION = "Question";
		}

		#endregion

		#region Private Variables

		private string m_Answer;
		private string m_Question;
		/// <summary>
		/// This is set at declaration, so the constructor can add to it and Platforms is an empty
		/// list when no platforms are given.
		/// </summary>
		private List<string> m_Platforms = new List<string>();

		#endregion
	}
}
