/*
 * One tile of a wall, spawned by Tiles, which sets its fields. Start gives it one of the two sprites
 * of its colour row at random. Update scrolls it down with the game clock and destroys it once it
 * is wholly below the camera's view.
 */
using UnityEngine;

public class InstantiatedTiles : MonoBehaviour {

    public int index;
    public float scrollSpeed;
    public float lengthOfCamera;
    public float spawnStartY;
    public float distanceFromOriginX;
    public Sprite[,] Colors;
    public TimeController timeController;

    // Start is called before the first frame update
    void Start() {
        GetComponent<SpriteRenderer>().sprite = Colors[index, Random.value < 0.5f ? 0 : 1];
    }

    // Update is called once per frame
    void Update() {

        transform.position -= new Vector3(0, scrollSpeed * Time.deltaTime * timeController.timeScale);

        if (transform.position.y < spawnStartY - lengthOfCamera - 1) {
            Destroy(gameObject);
        }

    }
}
