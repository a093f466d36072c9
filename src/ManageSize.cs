/*
 * Fits the orthographic camera to the screen in Awake, which runs before any Start reads
 * getMultiplier.
 */
using UnityEngine;

public class ManageSize : MonoBehaviour {

    public ScaleBackground background;

    private Camera selfCamera;
    private float aspectMultiplier;

    void Awake() {

        selfCamera = GetComponent<Camera>();

        // An aspect of 0.5 gives 1.25, so the view and the background height both grow by a
        // quarter.
        aspectMultiplier = 0.625f / selfCamera.aspect;

        selfCamera.orthographicSize = selfCamera.orthographicSize * aspectMultiplier;

        background.changeScale(aspectMultiplier);
    }

    public float getMultiplier() {
        return aspectMultiplier;
    }

}
