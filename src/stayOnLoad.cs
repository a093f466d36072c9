/*
 * Keeps its object across scene loads. When another copy starts, it destroys the older copy, so
 * the newest one remains the single instance.
 */
using UnityEngine;

public class stayOnLoad : MonoBehaviour {
    public static stayOnLoad instance;
	// Use this for initialization
	void Start () {
		DestroyOtherObjects();
	}
    void DestroyOtherObjects()
    {
        DontDestroyOnLoad(gameObject);
        if (instance != null && instance != this)
        {
            instance.DestroyThisGameObject();
        }
        instance = this;
    }
    public void DestroyThisGameObject()
    {
        Destroy(gameObject);
    }
}
