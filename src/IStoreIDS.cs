/// <summary>
/// Holds the string IDs used in store balance and purchase checks: the virtual currency, the
/// ad-removal item and thirteen character items.
/// </summary>
public class IStoreIDS {
	public const string BUILD_ID = "com.ralvetro.ringle";
	public const string REMOVE_AD = ".removead";
	public const string VIRTUAL_CURRENCY = "vc";
	/// <summary>
	/// PlayerData.GetId trims the letters c, h, a and r from both ends of a name and parses what is
	/// left, so "char12" gives 12.
	/// </summary>
	public const string CHARACTER_0 = "char0";
	public const string CHARACTER_1 = "char1";
	public const string CHARACTER_2 = "char2";
	public const string CHARACTER_3 = "char3";
	public const string CHARACTER_4 = "char4";
	public const string CHARACTER_5 = "char5";
	public const string CHARACTER_6 = "char6";
	public const string CHARACTER_7 = "char7";
	public const string CHARACTER_8 = "char8";
	public const string CHARACTER_9 = "char9";
	public const string CHARACTER_10 = "char10";
	public const string CHARACTER_11 = "char11";
	public const string CHARACTER_12 = "char12";
}
