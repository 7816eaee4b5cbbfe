/*
 * Each frame, tints this Image with the speech colour of the character who is speaking; when
 * nobody speaks, the last colour stays.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class SetSpeakerColor : MonoBehaviour
{
    Image _Image;

    void Awake()
    {
        _Image = GetComponent<Image>();
    }

    void Update()
    {
        Char _Character = KickStarter.dialog.GetSpeakingCharacter();
        if(_Character)
        {
            _Image.color = _Character.speechColor;
        }
    }
}
