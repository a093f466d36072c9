/*
 * Stretches the object vertically by the camera's aspect multiplier; x is kept, and the
 * two-argument Vector3 sets z to 0.
 */
using UnityEngine;

public class ScaleBackground : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void changeScale(float multiplier) {
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * multiplier);
    }
}
