/// <summary>
/// Holds the string keys for voice-over lines as compile-time constants, each value spelled exactly
/// like its constant name; for example INTRO_MAIN_MENU holds "INTRO_MAIN_MENU". The class has no
/// methods or state, and being static it cannot be instantiated, so callers only read its fields.
/// The compiler forbids two members with one name, and every value copies its name, so no two keys
/// share a value. Key families share a prefix and differ by a number, a gender letter or a SEQUENCE
/// or RANDOM suffix, but the class itself never relates one key to another.
/// </summary>
public static class VoiceOverData
{
	/// <summary>
	/// Being const, this value is copied into every compiled caller, so a changed string here takes
	/// effect only where the referencing code is rebuilt.
	/// </summary>
	public const string NEW_BANNER = "NEW_BANNER";

	/// <summary>
	/// Const strings like this one can serve as switch case labels or attribute arguments, which a
	/// static readonly field could not.
	/// </summary>
	public const string INTRO_MAIN_MENU = "INTRO_MAIN_MENU";

	/// <summary>
	/// Numbered keys such as _1 and _2 are separate lines. No code ties them together, so
	/// adding a number only adds a new key.
	/// </summary>
	public const string INTRO_ESCAPE_1 = "INTRO_ESCAPE_1";

	public const string INTRO_ESCAPE_2 = "INTRO_ESCAPE_2";

	/// <summary>
	/// The CATA and RESCUE intros each cover the same four names, SEAWEED, FROST, TECHNO and
	/// GRIFFIN, in that order, and the MISSION_DONE_RESCUE and CITY_CLEAR groups repeat that set.
	/// </summary>
	public const string INTRO_CATA_SEAWEED = "INTRO_CATA_SEAWEED";

	public const string INTRO_CATA_FROST = "INTRO_CATA_FROST";

	public const string INTRO_CATA_TECHNO = "INTRO_CATA_TECHNO";

	public const string INTRO_CATA_GRIFFIN = "INTRO_CATA_GRIFFIN";

	public const string INTRO_RESCUE_SEAWEED = "INTRO_RESCUE_SEAWEED";

	public const string INTRO_RESCUE_FROST = "INTRO_RESCUE_FROST";

	public const string INTRO_RESCUE_TECHNO = "INTRO_RESCUE_TECHNO";

	public const string INTRO_RESCUE_GRIFFIN = "INTRO_RESCUE_GRIFFIN";

	public const string INTRO_DEFUSE = "INTRO_DEFUSE";

	public const string INTRO_CATCH = "INTRO_CATCH";

	public const string INTRO_EVACUATE = "INTRO_EVACUATE";

	/// <summary>
	/// The numeric suffix is part of the string, not an index, so INTRO_VIDEO_3 and INTRO_VIDEO_4
	/// need no lower-numbered siblings in this class.
	/// </summary>
	public const string INTRO_VIDEO_3 = "INTRO_VIDEO_3";

	public const string INTRO_VIDEO_4 = "INTRO_VIDEO_4";

	/// <summary>
	/// A SEQUENCE key is a distinct string of its own, and this class does not record which
	/// numbered keys belong with it.
	/// </summary>
	public const string INTRO_VIDEO_SEQUENCE = "INTRO_VIDEO_SEQUENCE";

	public const string INTRO_LEADER = "INTRO_LEADER";

	/// <summary>
	/// Numbering in this family starts at 0 while most others start at 1; because the digits are
	/// only characters in the key, either start works.
	/// </summary>
	public const string INTRO_KING_0 = "INTRO_KING_0";

	public const string INTRO_KING_1 = "INTRO_KING_1";

	public const string INTRO_KING_2 = "INTRO_KING_2";

	public const string INTRO_KING_3 = "INTRO_KING_3";

	public const string INTRO_KING_SEQUENCE = "INTRO_KING_SEQUENCE";

	public const string MISSION_HINT_SPEED = "MISSION_HINT_SPEED";

	public const string MISSION_HINT_AVALANCHE = "MISSION_HINT_AVALANCHE";

	public const string MISSION_HINT_TSUNAMI = "MISSION_HINT_TSUNAMI";

	public const string MISSION_HINT_TORNADO = "MISSION_HINT_TORNADO";

	public const string MISSION_HINT_LAVA = "MISSION_HINT_LAVA";

	public const string MISSION_HINT_CIVILIAN_1 = "MISSION_HINT_CIVILIAN_1";

	public const string MISSION_HINT_CIVILIAN_2 = "MISSION_HINT_CIVILIAN_2";

	public const string MISSION_HINT_CIVILIAN_3 = "MISSION_HINT_CIVILIAN_3";

	/// <summary>
	/// Keys ending in RANDOM sit beside their numbered siblings, yet nothing here chooses among
	/// those siblings; any choice belongs to the code that reads the key.
	/// </summary>
	public const string MISSION_HINT_CIVILIAN_RANDOM = "MISSION_HINT_CIVILIAN_RANDOM";

	public const string MISSION_DONE_RESCUE_SEAWEED = "MISSION_DONE_RESCUE_SEAWEED";

	public const string MISSION_DONE_RESCUE_FROST = "MISSION_DONE_RESCUE_FROST";

	public const string MISSION_DONE_RESCUE_TECHNO = "MISSION_DONE_RESCUE_TECHNO";

	public const string MISSION_DONE_RESCUE_GRIFFIN = "MISSION_DONE_RESCUE_GRIFFIN";

	public const string MISSION_DONE_DEFUSE = "MISSION_DONE_DEFUSE";

	public const string MISSION_DONE_CATCH = "MISSION_DONE_CATCH";

	public const string MISSION_DONE_ESCAPE = "MISSION_DONE_ESCAPE";

	public const string MISSION_DONE_EVACUATE = "MISSION_DONE_EVACUATE";

	public const string MISSION_DONE_KING = "MISSION_DONE_KING";

	/// <summary>
	/// Declaration order carries no meaning for const fields, so keys such as this hint, placed
	/// after the DONE group, can be moved or sorted without changing any value.
	/// </summary>
	public const string MISSION_HINT_DEFUSE = "MISSION_HINT_DEFUSE";

	public const string MISSION_HINT_DEFUSE_REPAIR = "MISSION_HINT_DEFUSE_REPAIR";

	public const string MISSION_HINT_LEADER = "MISSION_HINT_LEADER";

	public const string MISSION_HINT_VEHICLE_RANDOM = "MISSION_HINT_VEHICLE_RANDOM";

	public const string MISSION_HINT_KING_1 = "MISSION_HINT_KING_1";

	public const string MISSION_HINT_KING_2 = "MISSION_HINT_KING_2";

	public const string MISSION_HINT_KING_3 = "MISSION_HINT_KING_3";

	public const string MISSION_HINT_KING_4 = "MISSION_HINT_KING_4";

	public const string MISSION_HINT_KING_5 = "MISSION_HINT_KING_5";

	public const string MISSION_HINT_KING_6 = "MISSION_HINT_KING_6";

	/// <summary>
	/// Name and value match character for character even for this longest key; renaming only the
	/// identifier would break that pattern without any compile error.
	/// </summary>
	public const string MISSION_HINT_KING_SEQUENCE_TAG_TEAM_1 = "MISSION_HINT_KING_SEQUENCE_TAG_TEAM_1";

	public const string MISSION_HINT_KING_SEQUENCE_TAG_TEAM_2 = "MISSION_HINT_KING_SEQUENCE_TAG_TEAM_2";

	public const string TAG_CATCH = "TAG_CATCH";

	public const string ALERT_FROST_1 = "ALERT_FROST_1";

	public const string ALERT_FROST_2 = "ALERT_FROST_2";

	public const string ALERT_FROST_SEQUENCE = "ALERT_FROST_SEQUENCE";

	public const string ALERT_SEAWEED_1 = "ALERT_SEAWEED_1";

	public const string ALERT_SEAWEED_2 = "ALERT_SEAWEED_2";

	public const string ALERT_SEAWEED_SEQUENCE = "ALERT_SEAWEED_SEQUENCE";

	public const string ALERT_TECHNO_1 = "ALERT_TECHNO_1";

	public const string ALERT_TECHNO_2 = "ALERT_TECHNO_2";

	public const string ALERT_TECHNO_SEQUENCE = "ALERT_TECHNO_SEQUENCE";

	public const string CITY_NO_DANGER_YET = "CITY_NO_DANGER_YET";

	public const string CITY_SEAWEED = "CITY_SEAWEED";

	public const string CITY_FROST = "CITY_FROST";

	public const string CITY_TECHNO = "CITY_TECHNO";

	public const string CITY_GRIFFIN = "CITY_GRIFFIN";

	/// <summary>
	/// This key uses a different prefix and a two-digit suffix from its CITY neighbours; both are
	/// plain characters of the value and have to stay exactly as written for the name to keep
	/// matching it.
	/// </summary>
	public const string CODY_DISASTER_02 = "CODY_DISASTER_02";

	public const string CITY_CLEAR_SEAWEED = "CITY_CLEAR_SEAWEED";

	public const string CITY_CLEAR_FROST = "CITY_CLEAR_FROST";

	public const string CITY_CLEAR_TECHNO = "CITY_CLEAR_TECHNO";

	public const string CITY_CLEAR_GRIFFIN = "CITY_CLEAR_GRIFFIN";

	public const string DISASTER_MACHINE_SUCCESS = "DISASTER_MACHINE_SUCCESS";

	public const string FINAL_ENDING_2 = "FINAL_ENDING_2";

	public const string MOROCCO_ESCAPE_HEATWAVE = "MOROCCO_ESCAPE_HEATWAVE";

	public const string MOROCCO_ESCAPE_CHASE = "MOROCCO_ESCAPE_CHASE";

	public const string OUTRO_HEATWAVE = "OUTRO_HEATWAVE";

	public const string OUTRO_CHASE = "OUTRO_CHASE";

	public const string OUTRO_DEFUSE_DECOY = "OUTRO_DEFUSE_DECOY";

	public const string INTRO_DEFUSE_DECOY = "INTRO_DEFUSE_DECOY";

	public const string DEFUSE_DECOY = "DEFUSE_DECOY";

	/// <summary>
	/// The suffix 33 is only text in the key, and no other DEFUSE_DECOY number is declared here.
	/// </summary>
	public const string DEFUSE_DECOY_33 = "DEFUSE_DECOY_33";

	public const string ROLL_TO_THE_RESCUE = "ROLL_TO_THE_RESCUE";

	public const string HINT_SWIPE = "HINT_SWIPE";

	public const string HINT_SWIPE_SWIPE = "HINT_SWIPE_SWIPE";

	public const string HINT_CHANGE_LANE = "HINT_CHANGE_LANE";

	public const string HINT_WORLD_STATUS = "HINT_WORLD_STATUS";

	public const string HINT_BOT_SELECT = "HINT_BOT_SELECT";

	/// <summary>
	/// Civilian hints come in _M and _F pairs with the same number, and the numbers skip 03, 04 and
	/// 08 to 10, which costs nothing since each key stands alone.
	/// </summary>
	public const string HINT_CIV_01_M = "HINT_CIV_01_M";

	public const string HINT_CIV_01_F = "HINT_CIV_01_F";

	public const string HINT_CIV_02_M = "HINT_CIV_02_M";

	public const string HINT_CIV_02_F = "HINT_CIV_02_F";

	public const string HINT_CIV_05_M = "HINT_CIV_05_M";

	public const string HINT_CIV_05_F = "HINT_CIV_05_F";

	public const string HINT_CIV_06_M = "HINT_CIV_06_M";

	public const string HINT_CIV_06_F = "HINT_CIV_06_F";

	public const string HINT_CIV_07_M = "HINT_CIV_07_M";

	public const string HINT_CIV_07_F = "HINT_CIV_07_F";

	public const string HINT_CIV_11_M = "HINT_CIV_11_M";

	public const string HINT_CIV_11_F = "HINT_CIV_11_F";

	public const string HINT_CIV_12_M = "HINT_CIV_12_M";

	public const string HINT_CIV_12_F = "HINT_CIV_12_F";

	/// <summary>
	/// Here the gender letter comes before the RANDOM suffix, the reverse of the numbered pairs
	/// above, where it ends the key.
	/// </summary>
	public const string HINT_CIV_HELP_M_RANDOM = "HINT_CIV_HELP_M_RANDOM";

	public const string HINT_CIV_HELP_F_RANDOM = "HINT_CIV_HELP_F_RANDOM";

	public const string HINT_CIV_THANKS_M_RANDOM = "HINT_CIV_THANKS_M_RANDOM";

	public const string HINT_CIV_THANKS_F_RANDOM = "HINT_CIV_THANKS_F_RANDOM";

	/// <summary>
	/// Each of the four names FROST, SEAWEED, GRIFFIN and TECHNO gets one hazard key and one CIV
	/// key, but the hazard word differs per name, so these keys cannot be built from the name
	/// alone.
	/// </summary>
	public const string CHOOSE_BOT_FROST_ICE = "CHOOSE_BOT_FROST_ICE";

	public const string CHOOSE_BOT_SEAWEED_TSUNAMI = "CHOOSE_BOT_SEAWEED_TSUNAMI";

	public const string CHOOSE_BOT_GRIFFIN_LAVA = "CHOOSE_BOT_GRIFFIN_LAVA";

	public const string CHOOSE_BOT_TECHNO_TORNADO = "CHOOSE_BOT_TECHNO_TORNADO";

	public const string CHOOSE_BOT_FROST_CIV = "CHOOSE_BOT_FROST_CIV";

	public const string CHOOSE_BOT_SEAWEED_CIV = "CHOOSE_BOT_SEAWEED_CIV";

	public const string CHOOSE_BOT_GRIFFIN_CIV = "CHOOSE_BOT_GRIFFIN_CIV";

	public const string CHOOSE_BOT_TECHNO_CIV = "CHOOSE_BOT_TECHNO_CIV";

	public const string CHOOSE_BOT_KING_1 = "CHOOSE_BOT_KING_1";

	public const string CHOOSE_BOT_KING_2 = "CHOOSE_BOT_KING_2";

	public const string CHOOSE_BOT_KING_RANDOM = "CHOOSE_BOT_KING_RANDOM";

	public const string CHOOSE_BOT_MACHINE = "CHOOSE_BOT_MACHINE";

	public const string CHOOSE_BOT_MORBOT = "CHOOSE_BOT_MORBOT";

	/// <summary>
	/// CHOOSE_BOT has no number while its siblings start at _2, and CHOOSE_2BOTS to CHOOSE_4BOTS
	/// further down put the count before BOTS instead, so the two patterns give different strings
	/// that are not interchangeable.
	/// </summary>
	public const string CHOOSE_BOT = "CHOOSE_BOT";

	public const string CHOOSE_BOT_2 = "CHOOSE_BOT_2";

	public const string CHOOSE_BOT_3 = "CHOOSE_BOT_3";

	public const string CHOOSE_BOT_RANDOM = "CHOOSE_BOT_RANDOM";

	public const string CHOOSE_2BOTS = "CHOOSE_2BOTS";

	public const string CHOOSE_3BOTS = "CHOOSE_3BOTS";

	public const string CHOOSE_4BOTS = "CHOOSE_4BOTS";

	public const string START_INTRO_VIDEO = "START_INTRO_VIDEO";

	public const string FTUX_HINT_TRANSFORM_0 = "FTUX_HINT_TRANSFORM_0";

	public const string FTUX_HINT_TRANSFORM_1 = "FTUX_HINT_TRANSFORM_1";

	public const string FTUX_HINT_TRANSFORM_2 = "FTUX_HINT_TRANSFORM_2";

	public const string FTUX_OBSTACLE = "FTUX_OBSTACLE";

	public const string FTUX_POWER_UP_1 = "FTUX_POWER_UP_1";

	public const string FTUX_POWER_UP_2 = "FTUX_POWER_UP_2";

	public const string FTUX_POWER_UP_3 = "FTUX_POWER_UP_3";

	public const string FTUX_POWER_UP_4 = "FTUX_POWER_UP_4";

	public const string FTUX_POWER_UP_5 = "FTUX_POWER_UP_5";

	public const string FTUX_POWER_UP_6 = "FTUX_POWER_UP_6";

	public const string FTUX_HINT_SPARK_1 = "FTUX_HINT_SPARK_1";

	public const string FTUX_HINT_SPARK_2 = "FTUX_HINT_SPARK_2";

	public const string FTUX_HINT_SPARK_SEQUENCE = "FTUX_HINT_SPARK_SEQUENCE";

	public const string FTUX_HINT_JUMP = "FTUX_HINT_JUMP";

	public const string FTUX_HINT_JUMP_COMPLETE = "FTUX_HINT_JUMP_COMPLETE";

	public const string FTUX_HINT_D_JUMP = "FTUX_HINT_D_JUMP";

	public const string FTUX_HINT_D_JUMP_COMPLETE = "FTUX_HINT_D_JUMP_COMPLETE";

	public const string FTUX_CLEAR = "FTUX_CLEAR";

	public const string PORTAL_IN_CHASE = "PORTAL_IN_CHASE";

	public const string PORTAL_IN_BLADES = "PORTAL_IN_BLADES";

	public const string PORTAL_IN_BOULDER = "PORTAL_IN_BOULDER";

	public const string PORTAL_IN_BUMBLEBEE = "PORTAL_IN_BUMBLEBEE";

	public const string PORTAL_IN_OPTIMUS = "PORTAL_IN_OPTIMUS";

	public const string PORTAL_IN_QUICKSHADOW = "PORTAL_IN_QUICKSHADOW";

	public const string PORTAL_IN_HEATWAVE = "PORTAL_IN_HEATWAVE";

	/// <summary>
	/// Only this portal key carries a number; PORTAL_IN_CHASE_LIGHTNING nearby has none, and each
	/// is a separate whole string.
	/// </summary>
	public const string PORTAL_IN_HEATWAVE_LIGHTNING_1 = "PORTAL_IN_HEATWAVE_LIGHTNING_1";

	public const string PORTAL_IN_CHASE_MORBOT = "PORTAL_IN_CHASE_MORBOT";

	public const string PORTAL_IN_HEATWAVE_MORBOT = "PORTAL_IN_HEATWAVE_MORBOT";

	public const string PORTAL_IN_CHASE_LIGHTNING = "PORTAL_IN_CHASE_LIGHTNING";

	public const string PORTAL_IN_CHASE_METEORS = "PORTAL_IN_CHASE_METEORS";

	public const string PORTAL_IN_CHASE_ICE = "PORTAL_IN_CHASE_ICE";

	public const string PORTAL_IN_HEATWAVE_METEORS = "PORTAL_IN_HEATWAVE_METEORS";

	public const string PORTAL_IN_HEATWAVE_ICE = "PORTAL_IN_HEATWAVE_ICE";

	public const string PORTAL_IN_CHASE_TORNADO = "PORTAL_IN_CHASE_TORNADO";

	public const string PORTAL_IN_HEATWAVE_TORNADO = "PORTAL_IN_HEATWAVE_TORNADO";

	/// <summary>
	/// The OUT keys cover only the seven plain names that the IN keys also use, with no hazard
	/// variants.
	/// </summary>
	public const string PORTAL_OUT_CHASE = "PORTAL_OUT_CHASE";

	public const string PORTAL_OUT_BLADES = "PORTAL_OUT_BLADES";

	public const string PORTAL_OUT_BOULDER = "PORTAL_OUT_BOULDER";

	public const string PORTAL_OUT_BUMBLEBEE = "PORTAL_OUT_BUMBLEBEE";

	public const string PORTAL_OUT_OPTIMUS = "PORTAL_OUT_OPTIMUS";

	public const string PORTAL_OUT_QUICKSHADOW = "PORTAL_OUT_QUICKSHADOW";

	public const string PORTAL_OUT_HEATWAVE = "PORTAL_OUT_HEATWAVE";

	public const string OUCH_RANDOM = "OUCH_RANDOM";

	public const string OUCH_CHASE = "OUCH_CHASE";

	public const string OUCH_CHASE_RANDOM = "OUCH_CHASE_RANDOM";

	/// <summary>
	/// These ALT keys join the number without an underscore, unlike CIV_CHASE_ALT_1 below; the two
	/// forms are distinct strings and have to stay as spelled.
	/// </summary>
	public const string OUCH_CHASE_ALT1 = "OUCH_CHASE_ALT1";

	public const string OUCH_CHASE_ALT2 = "OUCH_CHASE_ALT2";

	public const string OUCH_CHASE_ALT3 = "OUCH_CHASE_ALT3";

	public const string OUCH_1 = "OUCH_1";

	public const string OUCH_2 = "OUCH_2";

	public const string OUCH_3 = "OUCH_3";

	public const string OUCH_4 = "OUCH_4";

	public const string OUCH_HEATWAVE = "OUCH_HEATWAVE";

	public const string OUCH_HEATWAVE_RANDOM = "OUCH_HEATWAVE_RANDOM";

	public const string OUCH_HEATWAVE_ALT = "OUCH_HEATWAVE_ALT";

	public const string PU_CHASE = "PU_CHASE";

	public const string PU_HEATWAVE = "PU_HEATWAVE";

	public const string PU_CODY = "PU_CODY";

	public const string AB_CHASE = "AB_CHASE";

	public const string AB_HEATWAVE = "AB_HEATWAVE";

	public const string CIV_CHASE = "CIV_CHASE";

	public const string CIV_CHASE_RANDOM = "CIV_CHASE_RANDOM";

	/// <summary>
	/// An unnumbered ALT key exists beside ALT_1 to ALT_4, so CIV_CHASE_ALT and CIV_CHASE_ALT_1 are
	/// two separate values.
	/// </summary>
	public const string CIV_CHASE_ALT = "CIV_CHASE_ALT";

	public const string CIV_CHASE_ALT_1 = "CIV_CHASE_ALT_1";

	public const string CIV_CHASE_ALT_2 = "CIV_CHASE_ALT_2";

	public const string CIV_CHASE_ALT_3 = "CIV_CHASE_ALT_3";

	public const string CIV_CHASE_ALT_4 = "CIV_CHASE_ALT_4";

	public const string CIV_HEATWAVE = "CIV_HEATWAVE";

	public const string CIV_HEATWAVE_RANDOM = "CIV_HEATWAVE_RANDOM";

	public const string CIV_HEATWAVE_ALT = "CIV_HEATWAVE_ALT";

	public const string CIV_HEATWAVE_ALT_1 = "CIV_HEATWAVE_ALT_1";

	public const string CIV_HEATWAVE_ALT_2 = "CIV_HEATWAVE_ALT_2";

	public const string CIV_HEATWAVE_ALT_3 = "CIV_HEATWAVE_ALT_3";

	public const string CIV_HEATWAVE_ALT_4 = "CIV_HEATWAVE_ALT_4";

	/// <summary>
	/// For these five names only an ALT key is declared, without the plain or RANDOM forms that
	/// CHASE and HEATWAVE have above.
	/// </summary>
	public const string CIV_BUMBLEBEE_ALT = "CIV_BUMBLEBEE_ALT";

	public const string CIV_BOULDER_ALT = "CIV_BOULDER_ALT";

	public const string CIV_BLADES_ALT = "CIV_BLADES_ALT";

	public const string CIV_QUICKSHADOW_ALT = "CIV_QUICKSHADOW_ALT";

	public const string CIV_OPTIMUS_ALT = "CIV_OPTIMUS_ALT";

	public const string WELCOME_FTUX_1 = "WELCOME_FTUX_1";

	public const string WELCOME_FTUX_2 = "WELCOME_FTUX_2";

	public const string WELCOME_FTUX_SEQUENCE = "WELCOME_FTUX_SEQUENCE";

	public const string FTUX_ENERGON_SEQUENCE = "FTUX_ENERGON_SEQUENCE";

	public const string FTUX_DINOBOT_SEQUENCE = "FTUX_DINOBOT_SEQUENCE";

	public const string WELCOME_BACK_1 = "WELCOME_BACK_1";

	public const string WELCOME_BACK_2 = "WELCOME_BACK_2";

	public const string WELCOME_BACK_RANDOM = "WELCOME_BACK_RANDOM";

	public const string LOCKED_PROGRESSION_1 = "LOCKED_PROGRESSION_1";

	public const string LOCKED_PROGRESSION_2 = "LOCKED_PROGRESSION_2";

	public const string LOCKED_PROGRESSION_RANDOM = "LOCKED_PROGRESSION_RANDOM";

	/// <summary>
	/// The LOCKED and BOT groups name the same seven entries, one key each, in the same order.
	/// </summary>
	public const string LOCKED_QUICKSHADOW = "LOCKED_QUICKSHADOW";

	public const string LOCKED_OPTIMUS = "LOCKED_OPTIMUS";

	public const string LOCKED_HEATWAVE = "LOCKED_HEATWAVE";

	public const string LOCKED_BOULDER = "LOCKED_BOULDER";

	public const string LOCKED_CHASE = "LOCKED_CHASE";

	public const string LOCKED_BLADES = "LOCKED_BLADES";

	public const string LOCKED_BUMBLEBEE = "LOCKED_BUMBLEBEE";

	public const string BOT_QUICKSHADOW = "BOT_QUICKSHADOW";

	public const string BOT_OPTIMUS = "BOT_OPTIMUS";

	public const string BOT_HEATWAVE = "BOT_HEATWAVE";

	public const string BOT_BOULDER = "BOT_BOULDER";

	public const string BOT_CHASE = "BOT_CHASE";

	public const string BOT_BLADES = "BOT_BLADES";

	public const string BOT_BUMBLEBEE = "BOT_BUMBLEBEE";

	public const string WORLD_CLEAR = "WORLD_CLEAR";

	public const string CITY_PROGRESS_1 = "CITY_PROGRESS_1";

	public const string CITY_PROGRESS_2 = "CITY_PROGRESS_2";

	public const string CITY_PROGRESS_3 = "CITY_PROGRESS_3";

	public const string CITY_PROGRESS_4 = "CITY_PROGRESS_4";

	public const string CITY_PROGRESS_RANDOM = "CITY_PROGRESS_RANDOM";

	public const string CHEER_CODY_1 = "CHEER_CODY_1";

	public const string CHEER_CODY_2 = "CHEER_CODY_2";

	public const string CHEER_CODY_3 = "CHEER_CODY_3";

	public const string CHEER_CODY_RANDOM = "CHEER_CODY_RANDOM";

	public const string GAME_OVER_1 = "GAME_OVER_1";

	public const string GAME_OVER_2 = "GAME_OVER_2";

	public const string GAME_OVER_3 = "GAME_OVER_3";

	public const string GAME_OVER_RANDOM = "GAME_OVER_RANDOM";

	/// <summary>
	/// This last key is the only one with a VO suffix; like the rest, its value repeats its name.
	/// </summary>
	public const string NEW_GAME_PLUS_VO = "NEW_GAME_PLUS_VO";
}
