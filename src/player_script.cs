/*
 * The player rests on a wall until a tap sends it across to the other one. Only a tile or a wall on
 * the side it is heading to stops it; anything else it passes through. Every tile it lands on fires
 * a particle burst in the tile's colour. A coloured tile adds its points to the score text and
 * shows its pop-up; a black one (index 5) kills: the death animations run, the score is saved and
 * the pop-ups are removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class player_script : MonoBehaviour {

    public bool dead;
    public float speed;

    public Text scoreText;
    public TimeController timeController;

    public CreateParticles createParticles;
    public OnCollisionText onCollisionText;
    public SetAnimators setAnimators;
    public ScoreSaver scoreSaver;

    private int[] points = { 50, 150, 200, 300, 350 };
    // 0 while resting, -1 or 1 while moving left or right.
    private int direction;

    // Update is called once per frame
    void Update() {

        if (!dead && direction == 0 && Input.GetMouseButtonDown(0)) {
            direction = transform.position.x >= 0 ? -1 : 1;
        }

        transform.position += new Vector3(direction * speed * Time.deltaTime * timeController.timeScale, 0);

    }

    private void OnTriggerEnter2D(Collider2D collision) {

        bool tile = collision.gameObject.tag == "tiles";

        if (!(tile || collision.GetComponent<Wall>() != null) || Mathf.Sign(collision.transform.position.x) != direction) {
            return;
        }

        int side = direction > 0 ? 1 : 0;
        direction = 0;

        if (!tile) {
            return;
        }

        int index = collision.GetComponent<InstantiatedTiles>().index;

        createParticles.TriggerParticles(transform.position, index);

        if (index == 5) {
            dead = true;
            setAnimators.Death();
            scoreSaver.SaveScore(scoreText);
            onCollisionText.DeleteText();
        }
        else {
            int score = int.Parse(scoreText.text) + points[index];
            scoreText.text = score.ToString();
            onCollisionText.TriggerText(side, index);
            if (score >= 5000) {
                createParticles.SetScore5000();
            }
        }
    }
}
