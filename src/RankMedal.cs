/*
 * Fills the medal count texts and the next-unlock hint when the panel starts, then hides the
 * panel; after that, Activate toggles it. The counts are read only in Start, so the texts keep the
 * values from that moment.
 */
using UnityEngine;

public class RankMedal : MonoBehaviour
{
    //Script que faz referencias de medalhas com seus textos.

    //Nessa Legenda você abre o desbloquear de um jogo que sera liberado quando conseguir tal ação

    public UnityEngine.UI.Text goldText;
    public UnityEngine.UI.Text silverText;
    public UnityEngine.UI.Text bronzeText;
    public UnityEngine.UI.Text unlockText;

    void Start()
    {
        CheckProgress();
        goldText.text = GameManager.numberOfGoldMedals.ToString();
        silverText.text = GameManager.numberOfSilverMedals.ToString();
        bronzeText.text = GameManager.numberOfBronzeMedals.ToString();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks the unlock flags in order and shows the goal for the first sport still locked; once
    /// all three are unlocked, the text is cleared.
    /// </summary>
    void CheckProgress()
    {
        string message;

        if (!GameManager.hasLiberatedWeightLifting)
        {
            message = GameManager.language == "Pt" ? "Consiga 2 Troféus de ouro ou 6 troféus no total\npara liberar mais um jogo!" : "Get 2 gold trophies or 6 trophies\nto unlock the next sport!";
        }
        else if (!GameManager.hasLiberatedFencing)
        {
            message = GameManager.language == "Pt" ? "Consiga 5 troféus de ouro ou 12 troféus no total\npara liberar mais um jogo!" : "Get 5 gold trophies or 12 trophies\nto unlock the next sport!";
        }
        else if (!GameManager.hasLiberatedBoxe)
        {
            message = GameManager.language == "Pt" ? "Consiga 8 troféus de ouro ou 21 troféus no total\npara liberar mais um jogo!" : "Get 8 gold trophies or 21 trophies\nto unlock the last sport!";
        }
        else
        {
            message = string.Empty;
        }
        this.unlockText.text = message;
    }

    public void Activate()
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }
}
