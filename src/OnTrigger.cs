/*
 * Sets time scale back to 1, then loads a scene by build index after a 0.15-second wait measured
 * in real time, which time scale does not affect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnTrigger : MonoBehaviour {
    public void AfterButtonTrigger(int SceneIndex)
    {
        StartCoroutine(LoadAfterWait(SceneIndex));
        Time.timeScale = 1;
    }
    IEnumerator LoadAfterWait(int SceneIndex)
    {
        yield return StartCoroutine(UnpauseYield.UnpauseCoroutine(0.15f));
        SceneManager.LoadScene(SceneIndex);
    }
}
