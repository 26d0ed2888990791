/*
 * Keeps the mute setting in PlayerPrefs under "Mute" (1 is muted, 0 is not), applies the saved
 * value in Start, and toggles it from muteCheck. Muting sets mute on every AudioSource found at
 * that moment and shows mutedImage on the button tagged MuteButton; unmuting reverses both.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControl : MonoBehaviour
{
    private bool isMuted;
    public Sprite mutedImage;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Mute") == 1)
        {
            MuteSound();
        } else
        {
            UnmuteSound();
        }
    }
    public void muteCheck()
    {
        if (isMuted)
        {
            UnmuteSound();
        } else
        {
            MuteSound();
        }
    }

    void UnmuteSound()
    {
        isMuted = false;
        PlayerPrefs.SetInt("Mute", 0);
        AudioSource[] audioSourceArray = FindObjectsOfType<AudioSource>();
        GameObject button = GameObject.FindGameObjectWithTag("MuteButton");
        // Setting overrideSprite to null restores the button's own image.
        button.GetComponent<Button>().image.overrideSprite = null;
        foreach (AudioSource audioSource in audioSourceArray)
        {
            audioSource.mute = false;
        }
    }

    void MuteSound()
    {
        isMuted = true;
        PlayerPrefs.SetInt("Mute", 1);
        AudioSource[] audioSourceArray = FindObjectsOfType<AudioSource>();
        GameObject button = GameObject.FindGameObjectWithTag("MuteButton");
        button.GetComponent<Button>().image.overrideSprite = mutedImage;
        foreach (AudioSource audioSource in audioSourceArray)
        {
            audioSource.mute = true;
        }
    }
}
