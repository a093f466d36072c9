/*
 * Resumes play or restarts, depending on whether the player is dead. A living player gets
 * timeScale set back to 1 after the same UnpauseYield wait used for pausing. A dead one bumps a
 * restart counter, fires the transition trigger and loads scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResumeButton : MonoBehaviour {

    public GameObject player;
    private player_script playerScript;

    public GameObject sceneTransition;
    private Animator sceneTransitionAnimator;

    public TimeController timeController;

    // Start is called before the first frame update
    void Start() {
        playerScript = player.GetComponent<player_script>();
        sceneTransitionAnimator = sceneTransition.GetComponent<Animator>();
    }


    public void Triggered() {

        if (!(playerScript.dead)) {

            StartCoroutine(Resume());
        }
        else {

            // Counts restarts in PlayerPrefs under "playTime", starting from 0.
            int numRestarts = PlayerPrefs.GetInt("playTime", 0);

            numRestarts++;

            PlayerPrefs.SetInt("playTime", numRestarts);

            sceneTransitionAnimator.SetTrigger("Restart");
            SceneManager.LoadScene(2);

        }

    }

    private IEnumerator Resume() {

        yield return StartCoroutine(UnpauseYield.UnpauseCoroutine(0.15f));

        timeController.timeScale = 1;

    }

}
