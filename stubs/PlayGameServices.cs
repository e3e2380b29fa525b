// Stand-in for the Google Play Game Services sign-in and leaderboard service (namespace Prime31),
// with GSConfig, the game's settings for it. The service is not here: each call prints what it
// would send.
using UnityEngine;

namespace Prime31 {
    public static class PlayGameServices {
        public static void submitScore(string leaderboardId, long score, string scoreTag) => Debug.Log("leaderboard " + leaderboardId + ": score " + score);

        public static void checkAchievements(int totalScore) => Debug.Log("achievements checked at total score " + totalScore);
    }
}

public static class GSConfig {
    public static string LeaderBoardID = "leaderboard_total_score";

    /// <summary>
    /// The achievements live in the service; the check hands it the total score.
    /// </summary>
    public static void CheckAchievments() => Prime31.PlayGameServices.checkAchievements(PlayerPrefs.GetInt("totalScore"));
}
