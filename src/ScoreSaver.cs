/*
 * Keeps the top numberOfHighscores scores in PlayerPrefs as Score0 upward, lowest first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreSaver : MonoBehaviour {

    public int numberOfHighscores;

    private List<int> highscores = new List<int>();

    // Start is called before the first frame update
    void Start() {

        for (int i = 0; i < numberOfHighscores; i++) {
            // Keys that are missing read as 0.
            highscores.Add(PlayerPrefs.GetInt("Score" + i.ToString(), 0));
        }

    }

    public void SaveScore(Text scoreText) {

        int scoreNum = int.Parse(scoreText.text);

        highscores.Add(scoreNum);

        highscores.Sort();

        // Drops the smallest entry: [100,200,300] plus 250 becomes [200,250,300], and a score
        // below all of them is discarded itself.
        highscores.RemoveAt(0);

        for(int i = 0; i < numberOfHighscores; i++) {
            PlayerPrefs.SetInt("Score" + i.ToString(), highscores[i]);
        }

    }
}
