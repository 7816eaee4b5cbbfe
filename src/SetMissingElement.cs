/*
 * Shows or hides a target image from a Toggle's value. Switching on shows the assigned sprite, or
 * hides the image if there is none. Switching off hides it only for a toggle outside a group, or
 * when exactly one toggle of its group is still on. ActivateHandleToggle shows or hides the
 * toggle's graphic and sets its interactability to match.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using AC;


public class SetMissingElement : MonoBehaviour {

    [SerializeField]
    private Image _DestImage;
    [SerializeField]
    Sprite _Sprite;
    Toggle _Toggle;
    Image _Background;


    public void Awake() {
        _Background = GetComponent<Image>();
        _Toggle = GetComponent<Toggle>();
    }
    public void ActivateHandleToggle(bool active)
    {
        // Fetches the Toggle here too, so the method works if called before Awake.
        if (_Toggle == null)
        {
            _Toggle = GetComponent<Toggle>();
        }

        if(_Toggle != null)
        {
            _Toggle.targetGraphic.gameObject.SetActive(active);
            _Toggle.interactable = active;
        }
    }
    public void ToggleValueChanged(bool isOn) {
        if(_DestImage)
        {
            if(isOn) {
                if(_Sprite) {
                    _DestImage.enabled = true;
                    _DestImage.sprite = _Sprite;
                }
                else {
                    _DestImage.enabled = false;
                }
            } else {
                if (_Toggle) {
                    if(_Toggle.group == null || _Toggle.group.ActiveToggles().Count() == 1) {
                        _DestImage.enabled = false;
                    }
                }
            }
        }
    }

}
