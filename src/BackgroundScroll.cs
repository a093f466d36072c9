/*
 * Keeps a list of background clones that all scroll along y each frame. Start spawns the first
 * clone, a trigger with a "backgrounds" object appends another, and afterDeletion (called from
 * DeleteImageOnTrigger) destroys the oldest, so index 0 is always the oldest. Offsets are scaled
 * by the camera's aspect multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundScroll : MonoBehaviour {

    public GameObject background;
    public ManageSize mainCamera;

    public float backgroundScrollSpeed;

    public TimeController timeController;

    private List<GameObject> cloneBackground = new List<GameObject>();

    private void Start() {
        Debug.Log("multiplier - " + mainCamera.getMultiplier());

        // With a multiplier of 1 there is no shift; at 1.2 the object moves down 1.3 units.
        transform.position -= new Vector3(0, 6.5f * (mainCamera.getMultiplier() - 1));

        cloneBackground.Add(Instantiate(background));

    }

    // Update is called once per frame
    void Update() {

        for (int i = 0; i < cloneBackground.Count; i++) {

            cloneBackground[i].transform.position += new Vector3(0, backgroundScrollSpeed * Time.deltaTime * timeController.timeScale);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag == "backgrounds") {
            cloneBackground.Add(Instantiate(background));
            // Places the new clone, the last in the list.
            cloneBackground[cloneBackground.Count - 1].transform.position = new Vector3(0, -56.5f * mainCamera.getMultiplier(), 2);
        }
    }

    public void afterDeletion() {

        Destroy(cloneBackground[0]);
        cloneBackground.RemoveAt(0);

    }


}
