/*
 * Builds a reusable burst of particle clones around a template object and fires it at collision
 * points. Start spreads the clones at random distances along evenly spaced angles and parents them
 * to the template. TriggerParticles moves and shows the template, colours each clone and pushes it
 * outward with a fresh Rigidbody2D. After particleLifeTime of game-scaled time, ResetSystem strips
 * the bodies, re-scatters the clones and hides the group. TriggerParticles relies on the list that
 * Start builds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateParticles : MonoBehaviour {


    public int numberOfParticles;
    public float sizeOfParticles;
    public float particleLifeTime;
    public float radiusOfOrientation;
    public float forceOnParticles;

    public GameObject renderingParticle;

    private List<GameObject> explosion = new List<GameObject>();
    private Color[] collisionColor = new Color[6];
    private float angleInRad;

    private bool timer;
    private float particleAge;

    private bool score5000;

    public TimeController timeController;

    // Start is called before the first frame update
    void Start() {

        collisionColor[0] = Color.red;
        collisionColor[1] = Color.green;
        collisionColor[2] = Color.blue;
        collisionColor[3] = Color.magenta; //pink
        collisionColor[4] = Color.yellow;
        collisionColor[5] = Color.black;

        score5000 = false;

        timer = false;

        particleAge = 0;

        // A float division: 8 particles give a 45-degree step, 7 give 51.4.
        angleInRad = (360f/numberOfParticles) * Mathf.Deg2Rad;

        renderingParticle.transform.localScale = Vector3.one * sizeOfParticles;

        for (int i = 0; i < numberOfParticles; i++) {

            float randDistance = Random.value * radiusOfOrientation;

            explosion.Add(Instantiate(renderingParticle));

            explosion[i].transform.position = new Vector3(renderingParticle.transform.position.x + randDistance * Mathf.Cos(i * angleInRad),
                                                            renderingParticle.transform.position.y + randDistance * Mathf.Sin(i * angleInRad));

        }

        for (int i = 0; i < numberOfParticles; i++) {

            // Parenting lets the template's position and scale move, show or hide all the clones
            // together.
            explosion[i].transform.parent = renderingParticle.transform;

        }

        // The template itself stays invisible; only the clones show.
        renderingParticle.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

    }

    // Update is called once per frame
    void Update() {

        if (timer) {

            particleAge += Time.deltaTime * timeController.timeScale;

            if(particleAge >= particleLifeTime) {

                ResetSystem();

            }

        }

    }

    void ResetSystem() {

        timer = false;
        particleAge = 0;

        for (int i = 0; i < numberOfParticles; i++) {

            float randDistance = Random.value * radiusOfOrientation;

            explosion[i].transform.position = new Vector3(renderingParticle.transform.position.x + randDistance * Mathf.Cos(i * angleInRad),
                                                            renderingParticle.transform.position.y + randDistance * Mathf.Sin(i * angleInRad), 1);

            // Removing the body stops the clone, so the next burst starts from rest;
            // TriggerParticles adds a new one.
            Destroy(explosion[i].GetComponent<Rigidbody2D>());

        }

        // Zero scale collapses and hides every child until the next trigger restores the scale.
        renderingParticle.transform.localScale = Vector3.zero;

    }

    public void TriggerParticles(Vector2 collisionPoint, int index) {

        renderingParticle.transform.localScale = Vector3.one * sizeOfParticles;

        renderingParticle.transform.position = new Vector3(collisionPoint.x, collisionPoint.y, 1);


        for (int i = 0; i < numberOfParticles; i++) {

            if (score5000) {
                explosion[i].GetComponent<SpriteRenderer>().color = new Color(Random.value, Random.value, Random.value, 1);
            } else {
                // index selects one of the six colours set in Start, so it must be 0 to 5.
                explosion[i].GetComponent<SpriteRenderer>().color = collisionColor[index];
            }

            // The impulse follows the clone's offset from the template, so it points outward along
            // its angle and grows with its random distance.
            Vector2 impulse = explosion[i].transform.localPosition * forceOnParticles;

            explosion[i].AddComponent(typeof(Rigidbody2D));

            Rigidbody2D particleBody = explosion[i].GetComponent<Rigidbody2D>();

            particleBody.AddForce(impulse, ForceMode2D.Impulse);

        }

        timer = true;
        particleAge = 0;

    }

    public void SetScore5000() {
        score5000 = true;
    }
}
