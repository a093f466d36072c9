using UnityEngine;

public class stayOnLoad : MonoBehaviour {
    public static stayOnLoad SL;
	// Use this for initialization
	void Start () {
		DestroyOtherObjects();
	}
    void DestroyOtherObjects()
    {
        DontDestroyOnLoad(gameObject);
        if (SL != null && SL != this)
        {
            SL.DestroyThisGameObject();
        }
        SL = this;
    }
    public void DestroyThisGameObject()
    {
        Destroy(gameObject);
    }
}
