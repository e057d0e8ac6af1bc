/// <summary>
/// Byte swapping used to keep values in memory in a scrambled form.
/// </summary>
public class BitUtils {
	/// <summary>
	/// Reverses the order of the four bytes, so swapping twice gives the value back.
	/// </summary>
	public static int SwapInt(int value) {
		uint bits = (uint)value;
		return (int)((bits >> 24) | ((bits >> 8) & 0x0000FF00) | ((bits << 8) & 0x00FF0000) | (bits << 24));
	}
}
