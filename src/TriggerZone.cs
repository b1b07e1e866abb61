/*
 * Runs one-shot zones whose behaviour is chosen by tag. "Last" zones fire LastEnter at once,
 * TriggerEnter after 3 s and DialogueEnter after 20 s, and start the nodeName dialogue after 3 s.
 * "Dialogue" zones lock the player and start the dialogue, then fade once the Yarn "dialogueEnd"
 * command sets the static flag. Other zones lock the player and fade.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Yarn.Unity;

public class TriggerZone : MonoBehaviour
{
    public UnityEvent TriggerEnter;
    public UnityEvent DialogueEnter;
    public UnityEvent LastEnter;
    public DialogueRunner dialogueRunner;
    public FadeController fadeController;
    public string nodeName = "D1";

    bool isDialogue;
    bool isLast;
    bool lastDialoguePending;
    bool entered;

    /// <summary>
    /// Static flag shared by all zones: the entered dialogue zone takes it.
    /// </summary>
    static bool HasDialogueEnded;

    void Start()
    {
        isDialogue = gameObject.CompareTag("Dialogue");
        isLast = gameObject.CompareTag("Last");
        lastDialoguePending = isLast;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the first collider to enter counts, whatever object it belongs to.
        if (entered) return;
        entered = true;
        if (isLast)
        {
            LastEnter?.Invoke();
            StartCoroutine(LateInvoke(3, TriggerEnter));
            StartCoroutine(LateInvoke(20, DialogueEnter));
            // Destruction after 120 s comes after both delays. A coroutine stops when its object
            // is destroyed, so an earlier destroy would cut off the invokes.
            Destroy(gameObject, 120);
        }
        else
        {
            Debug.Log(gameObject.name);
            PlayerScript plr;
            if (other.TryGetComponent(out plr))
            {
                plr.CanMove = false;
            }

            if (isDialogue)
            {
                DialogueEnter?.Invoke();
                dialogueRunner.StartDialogue(nodeName);
            }
            if (!isDialogue)
            {
                fadeController.GoFade(3);
                StartCoroutine(LateInvoke(3, TriggerEnter));
                Destroy(gameObject, 4);
            }
        }
        
        
    }

    void Update()
    {
        // The flag is static, so the first entered dialogue zone to see it after dialogueEnd
        // consumes it by resetting it.
        if (HasDialogueEnded && isDialogue && entered)
        {
            Debug.Log("Go");
            HasDialogueEnded = false;
            fadeController.GoFade(3);
            StartCoroutine(LateInvoke(3, TriggerEnter));
            Destroy(gameObject, 4);
        }
    }

    [YarnCommand("dialogueEnd")]
    public static void DialogueHasEnded()
    {
        HasDialogueEnded = true;
    }

    IEnumerator LateInvoke(float t, UnityEvent e)
    {
        yield return new WaitForSeconds(t);
        e?.Invoke();
        // On a Last zone, only the first delayed invoke to finish starts the dialogue, which is
        // the one at 3 s.
        if (lastDialoguePending) 
        {
            lastDialoguePending = false;
            dialogueRunner.StartDialogue(nodeName);
        }
        // A zone named BoatTrigger starts nodeName again after every delayed invoke.
        if (gameObject.name == "BoatTrigger")
        {
            dialogueRunner.StartDialogue(nodeName);
        }
    }
}
