using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnpauseYield : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public static IEnumerator UnpauseCoroutine(float time)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < startTime + time)
        {
            yield return null;
        }
    }
}
