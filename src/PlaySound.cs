/*
 * Plays the given clip once on the scene's default sound source, skipping null.
 */
using AC;
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    public void PlayOneShot(AudioClip clip)
    {
        if (clip)
        {
            KickStarter.sceneSettings.defaultSound.audioSource.PlayOneShot(clip);
        }
    }
}
