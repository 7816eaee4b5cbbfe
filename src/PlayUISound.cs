/*
 * Plays the hover or click clip once through the scene's default sound source; an unassigned clip
 * plays nothing, so either hook may be left empty.
 */
using AC;
using UnityEngine;

public class PlayUISound : MonoBehaviour
{
    [SerializeField]
    private AudioClip _OnEnterClip;
    [SerializeField]
    private AudioClip _OnClickClip;

    public void PlayOnEnter()
    {
        if(_OnEnterClip)
        {
            KickStarter.sceneSettings.defaultSound.audioSource.PlayOneShot(_OnEnterClip);
        }
    }

    public void PlayOnClick()
    {
        if(_OnClickClip)
        {
            KickStarter.sceneSettings.defaultSound.audioSource.PlayOneShot(_OnClickClip);
        }
    }
}
