/*
 * Waits one second after the scene starts, then loads the scene at build index 1; WaitForSeconds
 * counts Unity's scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        StartCoroutine(Delay());
    }

    private IEnumerator Delay() {

        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(1);

    }
}
