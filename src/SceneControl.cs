using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The program's start, on an object of the Main scene kept across scene loads: it loads the saved
/// medals and unlocked sports, unlocks sports as RankMedal tells, and loads the scenes.
/// </summary>
public class SceneControl : MonoBehaviour
{
    public static bool paused;
    public static bool gameOver;
    public static SceneControl instance;

    private void Awake()
    {
        // The Main scene is loaded again on each return to the menu; only the first copy stays.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        GameManager.language = Application.systemLanguage == SystemLanguage.Portuguese ? "Pt" : "En";
        GameManager.PrepareAchievements();
        GameManager.PrepareScores();
        GameManager.numberOfGoldMedals = PlayerPrefs.GetInt("goldMedals");
        GameManager.numberOfSilverMedals = PlayerPrefs.GetInt("silverMedals");
        GameManager.numberOfBronzeMedals = PlayerPrefs.GetInt("bronzeMedals");
        GameManager.hasLiberatedWeightLifting = GameManager.LoadBool("hasLiberatedWeightLifting");
        GameManager.hasLiberatedFencing = GameManager.LoadBool("hasLiberatedFencing");
        GameManager.hasLiberatedBoxe = GameManager.LoadBool("hasLiberatedBoxe");
        CheckUnlocks();
    }

    /// <summary>
    /// Unlocks in RankMedal's order: weightlifting at 2 gold or 6 medals, then fencing at 5 gold or
    /// 12, then boxing at 8 gold or 21.
    /// </summary>
    private void CheckUnlocks()
    {
        int gold = GameManager.numberOfGoldMedals;
        int total = gold + GameManager.numberOfSilverMedals + GameManager.numberOfBronzeMedals;
        if (!GameManager.hasLiberatedWeightLifting && (gold >= 2 || total >= 6))
        {
            GameManager.hasLiberatedWeightLifting = true;
            Unlock("hasLiberatedWeightLifting", "unlockLift");
        }
        if (GameManager.hasLiberatedWeightLifting && !GameManager.hasLiberatedFencing && (gold >= 5 || total >= 12))
        {
            GameManager.hasLiberatedFencing = true;
            Unlock("hasLiberatedFencing", "unlockFencing");
        }
        if (GameManager.hasLiberatedFencing && !GameManager.hasLiberatedBoxe && (gold >= 8 || total >= 21))
        {
            GameManager.hasLiberatedBoxe = true;
            Unlock("hasLiberatedBoxe", "unlockBoxe");
        }
    }

    private void Unlock(string flag, string achievement)
    {
        PlayerPrefs.SetInt(flag, 1);
        GameManager.UnlockAchievement(achievement);
    }

    public void LoadScene(string name)
    {
        CheckUnlocks();
        if ((name == "WeightLifting" && !GameManager.hasLiberatedWeightLifting) || (name == "Fencing" && !GameManager.hasLiberatedFencing) || (name == "Boxing" && !GameManager.hasLiberatedBoxe))
        {
            return;
        }
        paused = false;
        gameOver = false;
        GameManager.DefineCurrentSport(name);
        SceneManager.LoadScene(name);
    }

    public void Reload()
    {
        LoadScene(SceneManager.GetActiveScene().name);
    }
}
