/*
 * Watches five UI toggles and, whenever one changes value or this object is disabled, runs an
 * Adventure Creator action list asset if the colour, pediment and detail toggles and an active
 * left-handle toggle are all on. On enable it reads two global boolean variables. Either one being
 * true swaps in the handle background sprite. The second also switches the handle toggles through
 * their SetMissingElement components.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CheckCombination : MonoBehaviour
{
    [SerializeField] Toggle mColourToggle = default;
    [SerializeField] Toggle mPedimentToggle = default;
    [SerializeField] Toggle mDetailToggle = default;
    [SerializeField] Toggle mHandleLeftToggle = default;
    [SerializeField] Toggle mHandleRightToggle = default;
    [SerializeField] Image mHandleBackgroundImage = default;
    [SerializeField] Sprite _BackgroundHandle = default;
    [SerializeField] ActionListAsset mActionList = default;

    void Start()
    {
        mColourToggle.onValueChanged.AddListener(OnValueChanged);
        mPedimentToggle.onValueChanged.AddListener(OnValueChanged);
        mDetailToggle.onValueChanged.AddListener(OnValueChanged);
        mHandleLeftToggle.onValueChanged.AddListener(OnValueChanged);
        mHandleRightToggle.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnEnable()
    {      
        // If a variable is missing, its block is skipped and the current sprite stays as it is.
        var boolVar = GlobalVariables.GetVariable("MissingDoorWithHandleBck", false);
        if (boolVar != null)
        {

            bool valueBackground = boolVar.BooleanValue;
            Debug.Log("Activating MissingDoor Menu " + (valueBackground ? "with handle bck" : "without handle bck"));
            if (valueBackground)
            {
                mHandleBackgroundImage.sprite = _BackgroundHandle;
            }
        }

        boolVar = GlobalVariables.GetVariable("MissingDoorWithHandleToggle", false);
        if(boolVar != null)
        {

            bool value = boolVar.BooleanValue;
            Debug.Log("Activating MissingDoor Menu " + (value ? "with handle toggle" : "without handle toggle"));
            mHandleLeftToggle?.GetComponent<SetMissingElement>()?.ActivateHandleToggle(value);
            mHandleRightToggle?.GetComponent<SetMissingElement>()?.ActivateHandleToggle(value);

            // A false value here never reverts a sprite already set by the first variable.
            if (value)
            {
                mHandleBackgroundImage.sprite = _BackgroundHandle;
            }
        } 

    }

    private void Check()
    {
        // A left-handle toggle whose GameObject is inactive blocks the action list even when it is
        // on.
        if (mColourToggle && mColourToggle.isOn && mPedimentToggle && mPedimentToggle.isOn && mDetailToggle && mDetailToggle.isOn && mHandleLeftToggle && mHandleLeftToggle.gameObject.activeSelf && mHandleLeftToggle.isOn)
        {
            AdvGame.RunActionListAsset(mActionList, -1, 0);
        }
    }

    void OnDisable()
    {       
      // Checking here also runs the action list when the menu closes on a matching combination.
      Check();
    }

    /// <summary>
    /// The value passed in is ignored, because Check rereads each toggle's state.
    /// </summary>
    void OnValueChanged(bool value){
        Check();
    }
  
}
