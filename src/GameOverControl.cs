/*
 * Shows the end-of-round panel. Each Activate overload turns scores into a medal through
 * CheckMedal, sets the sprite or text, and flags SceneControl.gameOver. It then saves and reports
 * the result. CheckMedal raises the global medal counters in GameManager as a side effect.
 * SaveGame writes those counters to PlayerPrefs before sending finalScore for the active scene.
 * The same finalScore is used later in the shared post texts.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameOverControl : MonoBehaviour
{
    //Script responsavel pela tela de Ganhou, incluindo o calculo da medalha, envio pelo facebook e twitter e salvamento se necessario.

    [SerializeField] private GameObject gameOverPanel;
    /// <summary>
    /// Indexed by the medal value 0 to 3 from CheckMedal, so it needs four sprites.
    /// </summary>
    [SerializeField] private Sprite[] medals;
    [SerializeField] private Image medalImage;
    [SerializeField] private int bronzeScore;
    [SerializeField] private int silverScore;
    [SerializeField] private int goldScore;
    [SerializeField] private Text scoreDisplay;
    /// <summary>
    /// The last score passed to Activate, or the medal total from the array overload; used for
    /// reporting and sharing.
    /// </summary>
    private float finalScore;

    [SerializeField] private SoundEvent soundEvent;
    // Use this for initialization
    void Start()
    {
        
    }

    public void Activate(int score, string gameOverText)
    {
        medalImage.sprite = medals[CheckMedal(score)];
        scoreDisplay.text = gameOverText;
        gameOverPanel.SetActive(true);
        SceneControl.gameOver = true;
        finalScore = score;
        soundEvent = this.GetComponent<SoundEvent>();
        SaveGame();
    }

    public void Activate(float score, string gameOverText)
    {
        medalImage.sprite = medals[CheckMedal(score)];
        scoreDisplay.text = gameOverText;
        gameOverPanel.SetActive(true);
        SceneControl.gameOver = true;
        finalScore = score;
        SaveGame();
    }

    public void Activate(int[] scores, bool highestScoreOnly, string gameOverText)
    {
        // finalMedal ends as a medal total or as the best score's medal. Medals 1, 3 and 2 give 6
        // when summed. With highestScoreOnly, ties move the choice to the later score because of
        // >=.
        int finalMedal = 0;
        int best = 0;
        // Every score goes through CheckMedal, so each one adds to the medal counters even when
        // only the best is kept.
        for (int i = 0; i < scores.Length; i++)
        {
            int medal = CheckMedal(scores[i]);
            // When highestScoreOnly is set, the best score gives the medal value and the text;
            // otherwise the medals are added and the last score is shown.
            if (highestScoreOnly && scores[i] >= scores[best])
            {
                best = i;
                finalMedal = medal;
                scoreDisplay.text = string.Format("Você fez {0} pontos!", scores[i].ToString());
            }
            else if (!highestScoreOnly)
            {
                finalMedal += medal;
                scoreDisplay.text = string.Format("Você fez {0} pontos!", scores[i].ToString());
            }
        }
        // What gets reported here is a medal value, not a point total.
        finalScore = finalMedal;
        gameOverPanel.SetActive(true);
        SceneControl.gameOver = true;

        SaveGame();
    }

    /// <summary>
    /// Thresholds are strict. With bronze 10, silver 20 and gold 30, a score of 30 gives silver (2)
    /// and 31 gives gold (3); a score of 10 or less gives 0. Gold also unlocks an achievement named
    /// after the active scene.
    /// </summary>
    int CheckMedal(float score)
    {
        if (score > goldScore)
        {
            GameManager.numberOfGoldMedals++;
            GameManager.UnlockAchievement("gold" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            return 3;
        }

        else if (score > silverScore)
        {
            GameManager.numberOfSilverMedals++;
            return 2;
        }

        else if (score > bronzeScore)
        {
            GameManager.numberOfBronzeMedals++;
            // Bronze and no-medal results play the try-again voice; silver and gold do not.
            PlayTryAgain();
            return 1;
        }
        else PlayTryAgain();

        return 0;
    }

    void PlayTryAgain()
    {
        // The voice is skipped in the scene named TripleJump.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "TripleJump")
        {
            soundEvent.PlayVoice("TryAgain");
        }
    }

    /// <summary>
    /// The counters are stored under fixed keys, then the score goes out under the active scene's
    /// name.
    /// </summary>
    void SaveGame()
    {
        PlayerPrefs.SetInt("goldMedals", GameManager.numberOfGoldMedals);
        PlayerPrefs.SetInt("silverMedals", GameManager.numberOfSilverMedals);
        PlayerPrefs.SetInt("bronzeMedals", GameManager.numberOfBronzeMedals);
        ReportScore();
    }

    void ReportScore() 
    {
        GameManager.SendScore(finalScore, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void PostOnSocialMidia(string socialMedia)
    {
        // Builds the text in Portuguese or English from GameManager.language, with finalScore and
        // the current sport; any value other than the two recognized names does nothing.
        if (socialMedia == "facebook")
        {
            string shareText = GameManager.language == "Pt" ? "Fiz " + finalScore + " pontos em " + GameManager.currentSport + ". Jogue você também! #OsmarNosEsportes" : "I scored " + finalScore + " points in " + GameManager.currentSport + ". Join the fun! Play #OsmarAtTheSports";
            string title = GameManager.language == "Pt" ? "Jogue Osmar nos Esportes!" : "Play Osmar at the Sports!";
            string description = GameManager.language == "Pt" ? "No Android ou iOS!" : "On Android and iOS!";

            GameManager.PostOnFacebook("www.game-site.example/olimpiadas", shareText, title, description, "http://www.studio.example/games/imagens/logo_app.png", "http://www.facebook.com/");
        }
        else if(socialMedia == "twitter")
        {
            string shareText = GameManager.language == "Pt" ? "Fiz " + finalScore + " pontos no " + GameManager.currentSport + "!! #OsmarNosEsportes" : "I scored " + finalScore + " points in " + GameManager.currentSport + "!! #OsmarAtTheSports";
            shareText += " http://tinyurl.com/gnh2faw";

            GameManager.shareToTwitter(shareText);
        }
    }

    public void ShowRank()
    {
        GameManager.ShowRanking(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
