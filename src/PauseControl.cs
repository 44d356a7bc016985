using UnityEngine;

public class PauseControl : MonoBehaviour 
{
	[SerializeField] private GameObject pausePanel;


	//Script responsavel que o jogo seja pausado, se voltar ao jogo, volte ao menu ou reinicie o nivel.
	
	public void Pause()
	{
		if(SceneControl.gameOver) return;

		// Toggles the panel; the pause flag follows its new visibility.
		this.pausePanel.SetActive(!this.pausePanel.activeInHierarchy);

		SceneControl.paused = this.pausePanel.activeInHierarchy;
	}

	public void GoToMenu()
	{
		SceneControl.instance.LoadScene("Main");
	}

	public void Hide()
	{
		SceneControl.paused = false;
		this.pausePanel.SetActive(false);
	}

    public void ShowLeaderboard()
    {
        GameManager.ShowRanking(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

	public void Restart()
	{
        SceneControl.gameOver = false;
		SceneControl.instance.Reload();
	}
}
