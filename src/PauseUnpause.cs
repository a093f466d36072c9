/*
 * changeStatus waits on the UnpauseYield coroutine, then sets the shared TimeController's
 * timeScale to 0, which freezes every script that scales its motion by it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseUnpause : MonoBehaviour {

    public TimeController timeController;

    public void changeStatus() {
        StartCoroutine(Pause());
    }

    private IEnumerator Pause() {

        yield return StartCoroutine(UnpauseYield.UnpauseCoroutine(0.15f));

        timeController.timeScale = 0;

    }
}
