using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ranking : MonoBehaviour
{
	// Use this for initialization
    //Script responsavel que chama o ranking seja ele tiro ao alvo, envergadura, futebol, esgrima ou corrida.
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void CallRanking(string ranking)
    {
        // "Back" is a reserved name that returns to the menu instead of opening a ranking.
        if(ranking == "Back")
        {
            SceneControl.instance.LoadScene("Main");
            return;
        }

        GameManager.ShowRanking(ranking);
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
