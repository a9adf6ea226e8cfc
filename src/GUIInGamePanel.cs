/*
 * Shows score, tail length and lives from GameValuesManager. Start registers this panel with the
 * manager, subscribes UpdateValues to UpdatesValue so later changes refresh the texts, hides the
 * x2 marker and fills the texts once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIInGamePanel : MonoBehaviour
{
    public Text scoreText;
    public Text tailText;
    public Text lifeText;
    public GameObject bonus2XEffect;

    void Start()
    {
        GameValuesManager.GetSingltone.gamePanelScreen = this;
        GameValuesManager.GetSingltone.UpdatesValue += UpdateValues;
        ShowBonus2XEffect(false);
        UpdateValues();
    }

    public void UpdateValues()
    {
        scoreText.text = GameValuesManager.GetSingltone.Score.ToString();
        tailText.text = GameValuesManager.GetSingltone.AmountTail.ToString();
        lifeText.text = GameValuesManager.GetSingltone.AmountResurrection.ToString();
    }

    public void ShowBonus2XEffect(bool isActive)
    {
        bonus2XEffect.SetActive(isActive);
    }
}
