/*
 * When a "backgrounds" object enters this trigger, tells the BackgroundScroll on gamecontroller to
 * destroy its oldest clone.
 */
using UnityEngine;

public class DeleteImageOnTrigger : MonoBehaviour
{

    public GameObject gamecontroller;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag == "backgrounds") {
            gamecontroller.GetComponent<BackgroundScroll>().afterDeletion();
        }
    }

}
