using UnityEngine;

/// <summary>
/// Plays clips on this object's AudioSource while sound is enabled, and nothing while it is off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    protected bool soundEnabled = true;

    public void PlaySingle(AudioClip clip)
    {
        if (soundEnabled)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
