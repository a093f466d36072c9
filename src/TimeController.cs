using UnityEngine;

public class TimeController : MonoBehaviour {
    public float timeScale;
	// Use this for initialization
	void Start () {
        timeScale = 1f;
	}
}
