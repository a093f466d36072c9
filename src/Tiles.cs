/*
 * Spawns tiles above the camera at two mirrored points, plus and minus distanceFromOriginX. Each
 * frame, any spawn point whose box has no further "tiles"-tagged collider gets a clone of that
 * side's tile. The clone receives an InstantiatedTiles component carrying the scroll speed, camera
 * geometry, the shared color table and a color row drawn from the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tiles : MonoBehaviour
{
    private float spawnStartY;
    public Camera mainCamera;
    public float distanceFromOriginX;
    private float lengthOfCamera;
    public float scrollSpeed;
    private Vector3 tileSize;
    private GameObject[] twoTiles = new GameObject[2];
    public GameObject tile;
    public Text score;
    private bool[] makeCopies = new bool[2];
    private Sprite[,] Colors = new Sprite[6, 2];
    public Sprite Red1;
    public Sprite Red2;
    public Sprite Green1;
    public Sprite Green2;
    public Sprite Blue1;
    public Sprite Blue2;
    public Sprite Purple1;
    public Sprite Purple2;
    public Sprite Yellow1;
    public Sprite Yellow2;
    public Sprite Black;
    public TimeController timeController;

    // Use this for initialization
    void Start()
    {
        Colors[0, 0] = Red1;
        Colors[0, 1] = Red2;
        Colors[1, 0] = Green1;
        Colors[1, 1] = Green2;
        Colors[2, 0] = Blue1;
        Colors[2, 1] = Blue2;
        Colors[3, 0] = Purple1;
        Colors[3, 1] = Purple2;
        Colors[4, 0] = Yellow1;
        Colors[4, 1] = Yellow2;
        Colors[5, 0] = Black;
        Colors[5, 1] = Black;
        // For example, an orthographicSize of 5 gives a visible height of 10 and a spawnStartY of
        // 5.5, so the template sits at y 6.
        lengthOfCamera = mainCamera.orthographicSize * 2;
        spawnStartY = lengthOfCamera / 2 + 0.5f;
        tile.transform.localScale = Vector3.one;
        tile.transform.position = new Vector3(distanceFromOriginX, spawnStartY + 0.5f);
        twoTiles[0] = tile;
        // The clone is placed at the negative x at the same height, giving the second spawn point.
        twoTiles[1] = Instantiate<GameObject>(tile);
        twoTiles[1].transform.position = new Vector3(-distanceFromOriginX, tile.transform.position.y);
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < 2; i++)
        {
            makeCopies[i] = true;
            // The hit at index 0 is skipped, so only later hits tagged "tiles" in the 1 by 0.75
            // box block a spawn. The flags are reset to true every frame.
            Collider2D[] collided = Physics2D.OverlapBoxAll(twoTiles[i].transform.position, new Vector2(1f, .75f), 0);
            for (int j = 1; j < collided.Length; j++)
            {
                if (collided[j].gameObject.tag == "tiles")
                {
                    makeCopies[i] = false;
                }
            }
        }
        for (int i = 0; i < 2; i++)
        {
            if (makeCopies[i])
            {
                int index = getIndex(score.text);
                GameObject newTile = Instantiate<GameObject>(twoTiles[i]);
                // Mathf.Sign returns 1 for x of 0 or more, which gives 0 degrees on the right and
                // 180 degrees on the left.
                newTile.transform.eulerAngles = new Vector3(0, 0, 90 - 90 * Mathf.Sign(twoTiles[i].transform.position.x));
                InstantiatedTiles instTiles = newTile.AddComponent<InstantiatedTiles>();
                instTiles.index = index;
                instTiles.scrollSpeed = scrollSpeed;
                instTiles.lengthOfCamera = lengthOfCamera;
                instTiles.spawnStartY = spawnStartY;
                instTiles.distanceFromOriginX = distanceFromOriginX;
                instTiles.Colors = Colors;
                instTiles.timeController = timeController;

            }
        }
    }
    /// <summary>
    /// The black chance is 0.25 + 0.25 * (tanh(x/20) + 1), where x is score/1000 - 50 and e is
    /// taken as 2.718. A score of 0 gives about 0.253 and a score of 50000 gives 0.5, and the
    /// chance approaches 0.75 as the score rises. The remainder is split evenly across rows 0 to 4.
    /// int.Parse throws on non-numeric text.
    /// </summary>
    private int getIndex(string score)
    {
        const float baseBlackChance = 0.25f;
        int thousandsFromMidpoint = int.Parse(score) / 1000 - 50;
        float addedBlackChance = baseBlackChance * ((1 - Mathf.Pow(2.718f, thousandsFromMidpoint * -0.1f)) / (1 + Mathf.Pow(2.718f, thousandsFromMidpoint * -0.1f)) + 1);
        float blackChance = baseBlackChance + addedBlackChance;
        float random = Random.value;
        if (random < (1 - blackChance) / 5)
            return 0;
        if (random < 2 * (1 - blackChance) / 5)
            return 1;
        if (random < 3 * (1 - blackChance) / 5)
            return 2;
        if (random < 4 * (1 - blackChance) / 5)
            return 3;
        if (random < (1 - blackChance))
            return 4;
        return 5;
    }
}
