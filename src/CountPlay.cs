using UnityEngine;
public class CountPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void CountPlayTime()
    {
        int totalTimes = PlayerPrefs.GetInt("playTime", 0);
        totalTimes += 1;
        PlayerPrefs.SetInt("playTime", totalTimes);
    }
}
