using UnityEngine;

public class Wall : MonoBehaviour {
	public float scrollSpeed;
	public Camera mainCamera;
	private float lifeTime;
	public TimeController timeController;
	// Use this for initialization
	void Start () {
        lifeTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
        lifeTime += Time.deltaTime * timeController.timeScale;
        if ((mainCamera.orthographicSize + 3.5) / scrollSpeed < lifeTime)
            Destroy(gameObject.GetComponent<EdgeCollider2D>());
	}
}
