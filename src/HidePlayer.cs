/*
 * Deactivates the assigned character object on request, hiding it.
 */
using UnityEngine;

public class HidePlayer : MonoBehaviour
{
    [SerializeField]
    private GameObject _Character;

    public void HideCharacter()
    {
        _Character.SetActive(false);
    }
}
