/*
 * Shows a score and adds to a total saved in PlayerPrefs. Start loads the field from the saved
 * value, and addScore increments the field and the saved value separately. The two stay equal only
 * as long as nothing else writes that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

    //===============================Managers
    [Header("Managers")]
    public CashUIManager uiManager;

    //===============================UI STuff
    [Header("UI Stuff")]
    public Text coinsText;

    //===============================variable
    [Header("Variables")]
    public int totalScore;

    // Use this for initialization
    void Start () {
        totalScore = PlayerPrefs.GetInt(GameConstants.totalScore, 0);
        coinsText.text = totalScore.ToString();
    }
    public void addScore(int score)
    {
        totalScore += score;
        int totalScoreSaved = PlayerPrefs.GetInt(GameConstants.totalScore, 0);
        coinsText.text = totalScore.ToString();
        totalScoreSaved += score;
        PlayerPrefs.SetInt(GameConstants.totalScore,totalScoreSaved);
    }
    void Update () {
		
	}
}
