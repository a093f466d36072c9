/*
 * Fades the sprite towards a random colour each time the score in scoreText reaches a new
 * thousand. Each frame Update parses the text; when a boundary is crossed it stores the
 * per-channel gap to the target and restarts a timer. The gap is then subtracted in slices
 * proportional to game-scaled time over colorChangeTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePlayerColor : MonoBehaviour {

    public Text scoreText;
    public float colorChangeTime;

    private Color nextColor;
    private int scoreBy1000;
    private float changeTimer;
    private float redDifference;
    private float greenDifference;
    private float blueDifference;

    public TimeController timeController;

    // Start is called before the first frame update
    void Start() {
        nextColor = new Color();
        scoreBy1000 = 0;
        // Starting the timer at its limit means no fade runs before the first thousand.
        changeTimer = colorChangeTime;
        redDifference = 0;
        greenDifference = 0;
        blueDifference = 0;

    }

    // Update is called once per frame
    void Update() {

        int currentScore = int.Parse(scoreText.text);

        // A jump of several thousands in one frame still triggers only one change, and a falling
        // score triggers none.
        if(scoreBy1000 < currentScore / 1000) {

            nextColor = new Color(Random.value, Random.value, Random.value, 1);

            Color currentColor = GetComponent<SpriteRenderer>().color;

            redDifference = currentColor.r - nextColor.r;
            greenDifference = currentColor.g - nextColor.g;
            blueDifference = currentColor.b - nextColor.b;

            changeTimer = 0;
        }

        if(changeTimer < colorChangeTime) {

            float sliceOfChange = Time.deltaTime * timeController.timeScale / colorChangeTime;
            GetComponent<SpriteRenderer>().color -= new Color(redDifference * sliceOfChange, greenDifference * sliceOfChange, blueDifference * sliceOfChange, 0);
            changeTimer += Time.deltaTime * timeController.timeScale;

        }

        scoreBy1000 = currentScore / 1000;
    }
}
