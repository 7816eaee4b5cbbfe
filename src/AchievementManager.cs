/*
 * Drives one unlockable door button. The Button's interactable flag is the door's unlocked state;
 * ShouldBeActivated checks it against an AC global integer. ActivatingDoor unlocks the door by
 * firing a Sparkle trigger, enabling the button, fading in the door picture and writing its name.
 * The pointer hooks fade a description in and out only while the door is unlocked. They play
 * sounds on the scene's default sound source, with a separate click sound for a locked door.
 */
using UnityEngine;
using AC;
using TMPro;
using UnityEngine.UI;

public class AchievementManager : MonoBehaviour
{
    [SerializeField]
    private string _GlobalVarName;
    [SerializeField, Multiline]
    public string _DoorName;
    [SerializeField]
    public Sprite _DoorImage;
    [SerializeField]
    private Image _DoorBckImage;
    [SerializeField]
    private TMP_Text _DoorDescriptionTextCmp;
    [SerializeField]
    private AudioClip[] _OnEnter;
    [SerializeField]
    private AudioClip _OnClick;
    [SerializeField]
    private AudioClip _OnClickWrong;

    private TMP_Text _DoorNameTextCmp;
    private Button _Button;
    private ContentSizeFitter _SizeFitter;
    private LayoutGroup _LayoutGroup;
    private Animator _AnimController;

    /// <summary>
    /// Reads false when Awake found no Button, so a door without a button never counts as unlocked.
    /// </summary>
    public bool IsActivated
    {
        get
        {
            if (!_Button)
            {
                return false;
            }

            return _Button.interactable;
        }
    }

    /// <summary>
    /// True only when a variable name is set, the door is still locked and its global integer is
    /// nonzero. Once unlocked it returns false, so the door is never activated twice.
    /// </summary>
    public bool ShouldBeActivated() => !string.IsNullOrEmpty(_GlobalVarName) && !IsActivated && GlobalVariables.GetVariable(_GlobalVarName).IntegerValue != 0;

    void Awake()
    {
        _DoorNameTextCmp = GetComponentInChildren<TMP_Text>();
        _Button = GetComponent<Button>();
        _SizeFitter = GetComponentInChildren<ContentSizeFitter>();
        _LayoutGroup = GetComponentInChildren<LayoutGroup>();
        _AnimController = GetComponentInChildren<Animator>();
    }

    public void OnPointerEnter()
    {
        if (_DoorDescriptionTextCmp && IsActivated)
        {
            // Alpha is forced to 1 because CrossFadeAlpha only scales the renderer's alpha. The
            // zero-length fade snaps the text to transparent, then it rises to full over 0.2
            // seconds.
            _DoorDescriptionTextCmp.color = new Color(_DoorDescriptionTextCmp.color.r, _DoorDescriptionTextCmp.color.g, _DoorDescriptionTextCmp.color.b, 1);
            _DoorDescriptionTextCmp.CrossFadeAlpha(0, 0, true);
            _DoorDescriptionTextCmp.CrossFadeAlpha(1, 0.2f, true);
        }

        // Integer Random.Range excludes the upper bound, so with 3 clips the index is 0, 1 or 2. A
        // null entry or an empty array plays nothing.
        int soundIndex = Random.Range(0, _OnEnter.Length);
        if (_OnEnter.Length > 0 && _OnEnter[soundIndex])
        {
            KickStarter.sceneSettings.defaultSound.audioSource.PlayOneShot(_OnEnter[soundIndex]);
        }
    }

    public void OnPointerClick()
    {
        if (IsActivated)
        {
            if (_OnClick)
            {
                KickStarter.sceneSettings.defaultSound.audioSource.PlayOneShot(_OnClick);
            }
        }
        else
        {
            if (_OnClickWrong)
            {
                KickStarter.sceneSettings.defaultSound.audioSource.PlayOneShot(_OnClickWrong);
            }
        }

    }

    public void OnPointerExit()
    {
        if(_DoorDescriptionTextCmp && IsActivated)
        {
            // Mirror of the enter fade: snap to fully visible, then fade out over 0.2 seconds.
            _DoorDescriptionTextCmp.color = new Color(_DoorDescriptionTextCmp.color.r, _DoorDescriptionTextCmp.color.g, _DoorDescriptionTextCmp.color.b, 1);
            _DoorDescriptionTextCmp.CrossFadeAlpha(1, 0, true);
            _DoorDescriptionTextCmp.CrossFadeAlpha(0, 0.2f, true);
        }
    }
    public void RefreshBounds()
    {
        if(_SizeFitter != null)
        {
            // Rebuilds the fitter's RectTransform at once instead of waiting for the next layout
            // pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_SizeFitter.gameObject.transform as RectTransform);
        }
    }

    public void ActivatingDoor()
    {
        if (_AnimController)
        {
            _AnimController.SetTrigger("Sparkle");
        }

        if(_Button)
        {
            _Button.interactable = true;
        }

        if(_DoorImage)
        {
            _DoorBckImage.sprite = _DoorImage;
            _DoorBckImage.color = new Color(_DoorBckImage.color.r, _DoorBckImage.color.g, _DoorBckImage.color.b, 1);
            _DoorBckImage.CrossFadeAlpha(0, 0, true);
            _DoorBckImage.CrossFadeAlpha(1, 0.5f, true);
        }

        if (!string.IsNullOrEmpty(_DoorName) && _DoorNameTextCmp)
        {
            _DoorNameTextCmp.text = _DoorName;

            if(_LayoutGroup != null)
            {
                // Lays out again immediately so the new name's size is taken into account.
                _LayoutGroup.SetLayoutHorizontal();
                _LayoutGroup.SetLayoutVertical();
            }
        }
    }
}
