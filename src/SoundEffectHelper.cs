/*
 * Plays sound effects through the AudioSource on its own object, reached by other scripts through
 * the static Instance.
 */
using UnityEngine;

public class SoundEffectHelper : MonoBehaviour
{
    public static SoundEffectHelper Instance;
    public AudioClip StageCompletion;
    public AudioClip ToolSound;
    public AudioClip ToolPickSound;
    public AudioClip ScrewSound;
    public AudioClip TraySound;
    public AudioClip XrayAnimSound;
    void Awake()
    {
        // Register the singleton
        if (Instance != null)
        {
            // A second helper only logs this and stays in the scene, while Instance keeps pointing
            // at the first one.
            Debug.LogError("Multiple instances of SoundEffectsHelper!");
        }
        else
        {
            Instance = this;
        }


    }

    public void ToolCompletionSound()
    {
        MakeSound(ToolSound);
    }
    public void StageCompletionSound()
    {
        MakeSound(StageCompletion);
    }
    public void ToolPickerSound()
    {
        MakeSound(ToolPickSound);
    }
    public void ScrewPlacingSound()
    {
        MakeSound(ScrewSound);
    }
    public void PlayTraySound()
    {
        MakeSound(TraySound);
    }
    public void PlayXraySound()
    {
        MakeSound(XrayAnimSound);
    }

    void MakeSound(AudioClip originalClip)
    {
        // All sounds share this one source, so a new clip cuts off one still playing, and the
        // object must carry an AudioSource.
        gameObject.GetComponent<AudioSource>().clip = originalClip;
        gameObject.GetComponent<AudioSource>().Play();
    }
}
