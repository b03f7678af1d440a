// Stand-in for Google Play Games: only the namespace LeaderboardService.cs imports. Social (in the
// engine stand-in) does the reporting.
namespace GooglePlayGames
{
	public class PlayGamesPlatform { }
}
