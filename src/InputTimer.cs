/*
 * Runs a reset action list after a stretch without mouse clicks. Unscaled seconds accumulate while
 * the InputTimerActive global is true, or always if that variable doesn't exist. At mMaxInputTimer
 * (300 by default) the list runs, the flag is switched off and the count restarts. A left or right
 * click also resets the count.
 */
using AC;
using UnityEngine;

public class InputTimer : MonoBehaviour
{
    [SerializeField]
    private ActionListAsset mResetMenuActionList;
    [SerializeField]
    private float mMaxInputTimer = 300.0f;

    private float mInputTimer;

    void Start()
    {
        mInputTimer = 0.0f;
    }

    void Update()
    {
        bool isTimerActive = true;
        GVar _ActiveVar = GlobalVariables.GetVariable("InputTimerActive");
        if (_ActiveVar != null)
        {
            isTimerActive = _ActiveVar.BooleanValue;
        }

        if (isTimerActive)
        {
            mInputTimer += Time.unscaledDeltaTime;

            if (mInputTimer >= mMaxInputTimer)
            {
                AdvGame.RunActionListAsset(mResetMenuActionList);

                if (_ActiveVar != null)
                {
                    _ActiveVar.BooleanValue = false;
                }

                mInputTimer = 0.0f;
            }
        }

        //Reset the input timer if any of these keys are presses
        if(Input.GetMouseButtonDown(0) || (Input.GetMouseButtonDown(1)))
        {
            mInputTimer = 0.0f;
        }
    }
}
