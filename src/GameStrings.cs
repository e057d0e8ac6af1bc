/// <summary>
/// Holds the fixed English text the game shows: start and menu prompts, the volume label, score and
/// time captions, out-of-bounds and timed-qualification messages, and power-up names. These fields
/// are static rather than const, so other code can reassign them at runtime.
/// </summary>
[System.Serializable()]
public class GameStrings {
	public static string STR_SPACE_TO_START      = "Press SPACE to start";
	public static string STR_INGAME_MENU_BUTTON  = "or press ESC";
	public static string STR_VOLUME              = "Volume";
	public static string STR_DEFAULT_NAME        = "YOUR NAME";
	/// <summary>
	/// The trailing space lets a score or time be appended straight after the caption.
	/// </summary>
	public static string STR_YOUR_SCORE  = "Your Score: ";
	public static string STR_YOUR_TIME   = "Your Time: ";
	public static string STR_OUT_OF_BOUNDS       = "Your ball has gone out of bounds.";
	public static string STR_PRESS_SPACE_TO_USE  = "Press SPACE to use.";
	public static string STR_TIMED_INTRO         = "To qualify you must knock over at least 1 pin in each set.";
	public static string STR_TIMED_NO_QUALIFY_EXPLAIN  = "Sorry, you missed a pin set and did not qualify.";
	public static string STR_BOMB  = "Bomb";
	public static string STR_GROW  = "Grow";
	public static string STR_SHRINK  = "Shrink";
	public static string STR_HOVER  = "Hover";
	public static string STR_SPEEDUP  = "Speed Up";
	public static string STR_JUMP  = "Jump";
}
