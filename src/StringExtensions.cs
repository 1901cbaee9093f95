using System.Text;

public static class StringExtensions
{
    /// <summary>
    /// Turns an enum name into its asset name: "GRIFFIN_ROCK" becomes "GriffinRock".
    /// </summary>
    public static string EnumToAssetName(this string enumName)
    {
        StringBuilder builder = new StringBuilder(enumName.Length);
        string[] words = enumName.Split('_');
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i].Length == 0)
            {
                continue;
            }
            builder.Append(char.ToUpperInvariant(words[i][0]));
            builder.Append(words[i].Substring(1).ToLowerInvariant());
        }
        return builder.ToString();
    }
}
