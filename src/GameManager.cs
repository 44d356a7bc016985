/*
 * Holds game-wide static state (language, selected sport name, medal counts and unlock flags) and
 * wraps the platform services for achievements, leaderboards and sharing links. Achievements and
 * leaderboards are looked up by name in two dictionaries. Their arrays hold an Android id at index
 * 0 and an iOS id at index 1, chosen by GetPlatformId, so PrepareAchievements and PrepareScores
 * must run once before any UnlockAchievement, SendScore or ShowRanking call. Sharing builds an
 * escaped query string and opens it in the browser.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using Utils;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "pt";

    public static int desiredFrameRate = 30;

    public static string currentSport;
    public static int numberOfGoldMedals = 0;
    public static int numberOfSilverMedals = 0;
    public static int numberOfBronzeMedals = 0;
    public static bool hasLiberatedBoxe = false;
    public static bool hasLiberatedFencing = false;
    public static bool hasLiberatedWeightLifting = false;
    /// <summary>
    /// "Pt" selects Portuguese text here and in the game-over summaries; any other value gives
    /// English.
    /// </summary>
    public static string language = "Pt";

    #region Achievement ID dictionary

    /// <summary>
    /// Each pair holds the Android id first and the iOS id second, matching GetPlatformId's 0 and
    /// 1.
    /// </summary>
    static string[] achievementIdUnlockWeight = new string[2] { "ACHIEVEMENT_UNLOCK_WEIGHT_ID", "unlockLift" };
    static string[] achievementIdUnlockFencing = new string[2] { "ACHIEVEMENT_UNLOCK_FENCING_ID", "unlockFencing" };
    static string[] achievementIdUnlockBoxe = new string[2] { "ACHIEVEMENT_UNLOCK_BOXING_ID", "unlockBoxe" };
    static string[] achievementIdGoldBow = new string[2] { "ACHIEVEMENT_GOLD_BOW_ID", "goldArrow" };
    static string[] achievementIdGoldJump = new string[2] { "ACHIEVEMENT_GOLD_JUMP_ID", "goldJump" };
    static string[] achievementIdGoldBoxe = new string[2] { "ACHIEVEMENT_GOLD_BOXING_ID", "goldBoxing" };
    static string[] achievementIdGoldFencing = new string[2] { "ACHIEVEMENT_GOLD_FENCING_ID", "goldFencing" };
    static string[] achievementIdGoldWeight = new string[2] { "ACHIEVEMENT_GOLD_WEIGHT_ID", "goldWeight" };

    static string[] bowScore = new string[2] { "LEADERBOARD_BOW_ID", "Bow" };
    static string[] jumpScore = new string[2] { "LEADERBOARD_TRIPLE_JUMP_ID", "tripleJump" };
    static string[] boxingScore = new string[2] { "LEADERBOARD_BOXING_ID", "boxing" };
    static string[] fencingScore = new string[2] { "LEADERBOARD_FENCING_ID", "fencing" };
    static string[] weightScore = new string[2] { "LEADERBOARD_WEIGHT_ID", "weight" };
    /// <summary>
    /// Empty until PrepareAchievements and PrepareScores fill them; a lookup before that, or with
    /// an unknown name, throws KeyNotFoundException.
    /// </summary>
    static Dictionary<string, string[]> achievementsId = new Dictionary<string, string[]>();
    static Dictionary<string, string[]> scoresId = new Dictionary<string, string[]>();
    #endregion

    public static bool LoadBool(string varToLoad)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unsaved flag reads as false, and
        // any nonzero value reads as true.
        if (PlayerPrefs.GetInt(varToLoad) == 0)
            return false;
        return true;
    }

    /// <summary>
    /// Returns 0: Android 
    /// Returns 1: iOS
    /// </summary>
    public static int GetPlatformId()
    {
        // Every platform other than Android, the editor included, gets the iOS index.
        if (Application.platform == RuntimePlatform.Android)
            return 0;
        else
            return 1;
    }

    /// <summary>
    /// Prepare the Dictionary referencing each achievement by it's name to it's android and ios ids
    /// </summary>
    public static void PrepareAchievements()
    {
        // Dictionary.Add throws on a repeated key, so a second call to this method fails.
        achievementsId.Add("unlockLift", achievementIdUnlockWeight);
        achievementsId.Add("unlockBoxe", achievementIdUnlockBoxe);
        achievementsId.Add("unlockFencing", achievementIdUnlockFencing);

        achievementsId.Add("goldBow", achievementIdGoldBow);
        achievementsId.Add("goldTripleJump", achievementIdGoldJump);
        achievementsId.Add("goldFencing", achievementIdGoldFencing);
        achievementsId.Add("goldBoxing", achievementIdGoldBoxe);
        achievementsId.Add("goldWeightLifting", achievementIdGoldWeight);
    }


    /// <summary>
    /// Prepare the Dictionary referencing each score by it's name to it's android and ios ids
    /// </summary>
    public static void PrepareScores()
    {
        // The keys are the names callers pass to SendScore and ShowRanking, such as "TripleJump".
        scoresId.Add("Bow", bowScore);
        scoresId.Add("Boxing", boxingScore);
        scoresId.Add("Fencing", fencingScore);
        scoresId.Add("TripleJump", jumpScore);
        scoresId.Add("WeightLifting", weightScore);
    }

    /// <summary>
    /// Funcao utilizada pelo botao de facebook do painel de GameOver
    /// </summary>
    public static void PostOnFacebook(string linkParameter, string nameParameter, string captionParameter,
        string descriptionParameter, string pictureParameter, string redirectParameter)
    {
        // Each value is URL-escaped separately so characters such as & or spaces cannot break the
        // query string.
        string url = FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID + "&link=" +
            WWW.EscapeURL(linkParameter) + "&name=" + WWW.EscapeURL(nameParameter) + "&caption=" +
            WWW.EscapeURL(captionParameter) + "&description=" + WWW.EscapeURL(descriptionParameter) + "&picture=" + WWW.EscapeURL(pictureParameter) + "&redirect_uri=" + WWW.EscapeURL(redirectParameter);

        Application.OpenURL(url);
    }

    /// <summary>
    /// Funcao utilizada pelo botao de twitter do painel de GameOver
    /// </summary>
    public static void shareToTwitter(string textToDisplay)
    {
        // Text longer than 140 characters is dropped without notice, measured before escaping.
        if (textToDisplay.Length > 140)
            return;
        string url = TWITTER_ADDRESS + "?text=" + WWW.EscapeURL(textToDisplay) + "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE);
        Application.OpenURL(url);
    }

    /// <summary>
    /// Enviar score para o ranking
    /// </summary>
    public static void SendScore(float currentScore, string currentLeaderboardName)
    {
        // Triple jump scores are scaled by 100 before rounding so two decimals survive: 12.345
        // becomes 1234.5 and then 1235.
        if (currentLeaderboardName == "TripleJump")
            currentScore *= 100;
        // Rounds up, so 53.2 is reported as 54.
        int completeScore = Mathf.CeilToInt(currentScore);

        string scoreId = scoresId[currentLeaderboardName][GetPlatformId()];

        Debug.Log("Reporting score " + currentScore + " on leaderboard " + scoreId);
        // The report runs asynchronously, and its callback only logs the result.
        Social.ReportScore(completeScore, scoreId, (bool success) =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }

    /// <summary>
    /// Functcao para definir o nome do item atual
    /// </summary>
    public static void DefineCurrentSport(string sportName)
    {
        // An unrecognized sport name leaves currentSport unchanged.
        switch (sportName)
        {
            case "Bow":
                if (language == "Pt")
                {
                    currentSport = "Arco e flecha";
                }
                else
                {
                    currentSport = "Archery";
                }
                break;
            case "Boxing":
                if (language == "Pt")
                {
                    currentSport = "Boxe";
                }
                else
                {
                    currentSport = "Boxing";
                }
                break;
            case "Fencing":
                if (language == "Pt")
                {
                    currentSport = "Esgrima";
                }
                else
                {
                    currentSport = "Fencing";
                }
                break;
            case "TripleJump":
                if (language == "Pt")
                {
                    currentSport = "Salto Triplo";
                }
                else
                {
                    currentSport = "Triple Jump";
                }
                break;
            case "WeightLifting":
                if (language == "Pt")
                {
                    currentSport = "Levantamento de peso";
                }
                else
                {
                    currentSport = "Weightlifting";
                }
                break;
        }
    }

    /// <summary>
    /// Desbloqueia achievement específica
    /// </summary>
    public static void UnlockAchievement(string achievementName)
    {
        // The banner setting is applied on every platform before the report.
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        string achievementID = achievementsId[achievementName][GetPlatformId()];
        // A progress of 100 marks the achievement as fully unlocked.
        Social.ReportProgress(achievementID, 100.0f, (bool success) =>
        {
            Debug.Log("ReportProgress: " + achievementID + success);
        }
        );
    }

    /// <summary>
    /// Mostra ranking específico
    /// </summary>
    public static void ShowRanking(string rankingName)
    {
        string scoreID = scoresId[rankingName][GetPlatformId()];
        print("tentando mostrar o score " + scoreID);
        // The Play Games leaderboard UI is requested on every platform; the Game Center one is
        // added only on iPhone.
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(scoreID);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
            GameCenterPlatform.ShowLeaderboardUI(scoreID, UnityEngine.SocialPlatforms.TimeScope.AllTime);
    }


}
