/*
 * Shows one of five score pop-up texts at a time. TriggerText places the chosen text on the left
 * or right and colours it. Update then grows its font over textLifeTime of game-scaled time, and
 * after that shrinks it and moves it to a fixed position.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnCollisionText : MonoBehaviour {

    public Text text50;
    public Text text150;
    public Text text200;
    public Text text300;
    public Text text350;

    public float textLifeTime; //how long in seconds
    public float scrollSpeed;

    private Text[] texts = new Text[5];
    private Color[] availableColors = new Color[5];

    private bool textTriggered;

    private float textAge;
    /// <summary>
    /// Only one text is tracked, so a new trigger first shrinks the previous text and moves it aside.
    /// </summary>
    private int index;

    public TimeController timeController;

    // Start is called before the first frame update
    void Start() {

        textTriggered = false;

        texts[0] = text50;
        texts[1] = text150;
        texts[2] = text200;
        texts[3] = text300;
        texts[4] = text350;

        availableColors[0] = Color.red;
        availableColors[1] = Color.green;
        availableColors[2] = Color.blue;
        availableColors[3] = Color.magenta; //pink
        availableColors[4] = Color.yellow;

    }

    // Update is called once per frame
    void Update() {

        if (textTriggered) {

            textAge += Time.deltaTime * timeController.timeScale;

            if (textAge < textLifeTime) {

                // Size climbs linearly from 2 towards 40; halfway through it is 21.
                texts[index].fontSize = 2 + (int)((textAge * 38) / textLifeTime);

            }
            else {

                // This repeats every frame after expiry, because textTriggered stays true until DeleteText.
                texts[index].fontSize = 2;

                texts[index].transform.localPosition = new Vector3(-243, -569);

            }

        }

    }

    public void TriggerText(int leftOrRight, int tileIndex) {

        if (textTriggered) {
            texts[index].fontSize = 2;
            texts[index].transform.localPosition = new Vector3(-243, -569);
        }

        index = tileIndex;

        textTriggered = true;
        textAge = 0;

        // leftOrRight 0 gives an x of -268, and 1 gives 268.
        texts[index].transform.localPosition = new Vector3(Mathf.Pow(-1, leftOrRight + 1) * 268, -292, 0);
        texts[index].color = availableColors[index];

    }

    public void DeleteText() {

        for (int i = 0; i < texts.Length; i++) {

            Destroy(texts[i]);

        }

        textTriggered = false;

    }
}
