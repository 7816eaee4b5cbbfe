/*
 * Runs a repeating phone-call routine for a character once ActivatePhone is called, with the
 * GameObject's tag recording the phase. After a random wait the tag becomes WaitingPhone and the
 * ring plays. When the ring ends it becomes OnThePhone: the character enters a custom state and
 * plays Phone Take, and the talk clip repeats for a random time before Phone Leaves plays. Once
 * that animation is over the character returns to idle and a new wait begins. DeactivatePhone only
 * clears the flag; Update then returns the character to idle.
 */
using UnityEngine;
using AC;

public class LottaPhoneInteraction : MonoBehaviour
{
    [SerializeField]
    private float minWaiTime = 2.0f;
    [SerializeField]
    private float maxWaitTime = 5.0f;
    [SerializeField]
    private AudioClip phoneRing;
    [SerializeField]
    private AudioClip lottaTalk;
    [SerializeField]
    private AudioSource audioSource;

    /// <summary>
    /// Negative values mean no countdown is running.
    /// </summary>
    float waitTime = -1.0f;
    float phoneTime = -1.0f;

    Animator animator;
    Char character;

    readonly int PhoneTakeHash = Animator.StringToHash("Phone Take");
    readonly int PhoneLeavesHash = Animator.StringToHash("Phone Leaves");

    bool phoneActive;

    void Awake()
    {
        character = GetComponent<Char>();
        animator = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        if(phoneActive)
        {
            if (waitTime > 0)
            {
                waitTime -= Time.deltaTime;
                // The countdown crosses zero once per wait, so the ring starts only once.
                if (waitTime < 0)
                {
                    tag = "WaitingPhone";

                    audioSource.clip = phoneRing;
                    audioSource.Play();
                }
            }
            else
            {
                if (tag == "WaitingPhone" && !audioSource.isPlaying && phoneTime < 0)
                {
                    tag = "OnThePhone";

                    audioSource.clip = phoneRing;
                    audioSource.Play();

                    phoneTime = Random.Range(minWaiTime, maxWaitTime);
                    character.charState = CharState.Custom;
                    animator.Play(PhoneTakeHash);
                }
                else if (tag == "OnThePhone" && phoneTime > 0)
                {
                    // Restarts the talk clip whenever it finishes, for the length of the call.
                    if (!audioSource.isPlaying)
                    {
                        audioSource.clip = lottaTalk;
                        audioSource.Play();
                    }

                    phoneTime -= Time.deltaTime;

                    if (phoneTime < 0)
                    {
                        animator.Play(PhoneLeavesHash);
                    }
                }
                else
                {
                    // Waits until Phone Leaves is no longer the current state, then resets clips
                    // and draws the next wait.
                    if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash != PhoneLeavesHash && character.charState != CharState.Idle)
                    {
                        waitTime = Random.Range(minWaiTime, maxWaitTime);
                        tag = "Untagged";

                        character.ResetBaseClips();
                        character.charState = CharState.Idle;
                    }
                }
            }
            
        }
        else
        {
            if(character.charState != CharState.Idle)
            {
                character.ResetBaseClips();
                character.charState = CharState.Idle;
            }
        }
    }

    void ActivatePhone()
    {
        phoneActive = true;
        waitTime = Random.Range(minWaiTime, maxWaitTime);
        // Restarts the cycle from the waiting step, with no call left running.
        phoneTime = -1.0f;
        tag = "Untagged";
    }

    void DeactivatePhone()
    {
        phoneActive = false;
    }
}
