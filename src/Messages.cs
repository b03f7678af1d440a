/// <summary>
/// Text keys: each member's name is a key of Localize, read with Localize.GetMemberName.
/// </summary>
public static class Messages {

	public static string best;
	public static string score;
	public static string share;
	public static string wow_panda;
	public static string oops;
	public static string there_was_a_problem_during_purchase;
	public static string there_was_a_problem_during_restore_purchase;
	public static string congratulation;
	public static string removed_all_ad;
	public static string restored_all_items;
	public static string ok;
	public static string resume;
	public static string no;
	public static string yes;
	public static string share_anyway;
	public static string accept;
	public static string access_permission;
	public static string needs_read_write;
	public static string currency;
	public static string send_gift;
	/// <summary>
	/// Its text holds "100", which is replaced by the score.
	/// </summary>
	public static string just_managed_a_score;
	public static string download_this_amazing_game;
	public static string shared_title;
	public static string challenge;
	public static string invite_your_friends;
}
