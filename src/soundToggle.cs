/*
 * Mutes or unmutes the music, and swaps the button image between two sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class soundToggle : MonoBehaviour {
    public AudioSource music;
    public Sprite musicOn;
    public Sprite musicOff;
    private int currentSpriteIndex;
    Sprite[] sprites = new Sprite[2];
    // Use this for initialization

    void Start () {
        sprites[0] = musicOn;
        sprites[1] = musicOff;
	}
	public void SoundToggle()
    {
        music.mute = !(music.mute);

    }
    public void ChangeSprite()
    {
        // The index alternates 0, 1, 0. It starts at 0, so the first call shows musicOff, and
        // nothing ties it to music.mute.
        int nextIndex = (currentSpriteIndex + 1) % 2;
        GetComponent<Image>().sprite = sprites[nextIndex];
        currentSpriteIndex = nextIndex;
    }
}
