/// <summary>
/// Picks voiceover ids from VoiceOverData.
/// </summary>
public static class VoiceOverDataUtils
{
    /// <summary>
    /// The line a bot says when it saves a civilian (empty for a character without one).
    /// </summary>
    public static string GetBotCivilianVO(GameEnums.eCharacters character)
    {
        switch (character)
        {
            case GameEnums.eCharacters.CHASE:
                return VoiceOverData.CIV_CHASE_ALT;
            case GameEnums.eCharacters.HEATWAVE:
                return VoiceOverData.CIV_HEATWAVE_ALT;
            case GameEnums.eCharacters.BUMBLEBEE:
                return VoiceOverData.CIV_BUMBLEBEE_ALT;
            case GameEnums.eCharacters.BOULDER:
                return VoiceOverData.CIV_BOULDER_ALT;
            case GameEnums.eCharacters.BLADES:
                return VoiceOverData.CIV_BLADES_ALT;
            case GameEnums.eCharacters.QUICKSHADOW:
                return VoiceOverData.CIV_QUICKSHADOW_ALT;
            case GameEnums.eCharacters.OPTIMUS_PRIME:
                return VoiceOverData.CIV_OPTIMUS_ALT;
            default:
                return string.Empty;
        }
    }
}
