/*
 * Wraps the social platform for leaderboard and achievement calls. A copy placed in the scene
 * registers itself in Awake as the shared instance; otherwise Instance creates a new GameObject
 * that carries one. Start activates the Play Games platform and authenticates the local user, and
 * on success the achievement list is loaded only to log its size. Score reports to the leaderboard
 * asynchronously, and HighScoreCheck logs the outcome.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialAPIController : MonoBehaviour {
    private static volatile SocialAPIController instance;
    private static object syncRoot = new object();

    public static SocialAPIController Instance
    {
        get
        {
            if(instance==null)
            {
                lock(syncRoot)
                {
                    if(instance==null)
                    {
                        // Lazily creates a host object; AddComponent runs Awake, which also sets
                        // instance.
                        instance = new GameObject("SocialAPIController").AddComponent<SocialAPIController>();
                    }
                }
            }
            return instance;
        }
    }

    private string leaderboardID = "YOUR_LEADERBOARD_ID";

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
    public void Score(int score)
    {
        Social.ReportScore(score, leaderboardID, HighScoreCheck);
    }

    /// <summary>
    /// Casts the active social platform to PlayGamesPlatform, so it depends on Start having
    /// activated that platform first.
    /// </summary>
    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    void Awake()
    {
        // The scene's object is the one Instance hands out.
        instance = this;
    }

    // Use this for initialization
    void Start () 
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    void ProcessAuthentication(bool success)
    {
        if(success)
        {
            Debug.Log("Authenticated, checking achievements");
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }
        
    }

    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        // An empty array only logs an error; nothing else reacts to it.
        if(achievements.Length == 0)
        {
            Debug.Log("Error: no achievements found");
        }
        else
        {
            Debug.Log("Got "+achievements.Length+" achievements");
        }
    }

    void HighScoreCheck(bool result)
    {
        if(result)
        {
            Debug.Log("score submission successful");
        }
        else
        {
            Debug.Log("score submission failed");
        }
    }
}
