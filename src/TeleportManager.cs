/*
 * StartTeleport plays the pivot animator's Teleport trigger; EndTeleport stops that animator and
 * shows the character again.
 */
using UnityEngine;

public class TeleportManager : MonoBehaviour
{
    [SerializeField]
    public Animator _AnimatorPivot;
    [SerializeField]
    public GameObject _Character;

    public void StartTeleport()
    {
        _AnimatorPivot.enabled = true;
        _AnimatorPivot.SetTrigger("Teleport");
    }

    public void EndTeleport()
    {
        // Scale is reset because a disabled animator leaves its last pose in place.
        _AnimatorPivot.transform.localScale = Vector3.one;
        _AnimatorPivot.enabled = false;
        _Character.SetActive(true);
    }
}
