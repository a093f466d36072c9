using UnityEngine;
using UnityEngine.UI;

public class HighscoreDisplay : MonoBehaviour
{
    public int numberOfHighscores;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showScores()
    {
        // calculate which score to display in textfield
        int scoreIndex = numberOfHighscores - transform.GetSiblingIndex();

        // write highscore in textfield
        GetComponent<Text>().text = PlayerPrefs.GetInt("Score" + scoreIndex).ToString();
    }
}
