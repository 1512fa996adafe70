/*
 * Holds string constants for an achievement ID and a leaderboard ID.
 */
namespace Billionaire {
    public static class GarteTor {
    	public const string achievement__ = "YOUR_ACHIEVEMENT_ID";
    	public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";
    }
}
