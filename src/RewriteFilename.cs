/*
 * Animates an inventory item's label being retyped as a file name. ChangeName picks the new name
 * and starts a coroutine that erases the current label one character at a time, then types the new
 * one with jittered delays. CompleteName can finish at once and clears the IsWritingFileName
 * variable. A load or destroying the object stops the animation and unsubscribes from the loading
 * event.
 */
using AC;
using System.Collections;
using UnityEngine;

public class RewriteFilename : MonoBehaviour
{
    public Variables WritingNameUpdate;

    private string finalName;

    private Coroutine changeRoutine;

    private InvItem invItem;

    public void ChangeName(int itemId)
    {
        // The item id also picks the final name.
        invItem = KickStarter.runtimeInventory.GetItem(itemId);

        // Item id 41 gets one translated name; any other id gets the other.
        finalName = KickStarter.runtimeLanguages.GetTranslation(itemId == 41 ? "bright_picture.bmp" : "tape_ans_mach.wav");

        changeRoutine = StartCoroutine(ChangeNameRoutine());

        // Subscribed on each call; CompleteWriting removes it.
        EventManager.OnBeforeLoading += AbortWriting;
    }

    private IEnumerator ChangeNameRoutine()
    {
        // Copies the visible label into altLabel and forces it to show, so later edits to altLabel
        // appear on screen.
        invItem.altLabel = invItem.GetLabel(Options.GetLanguage());
        invItem.ForceAltLabelUntilSettingNextLineID = true;
        RemoveLastChar();

        yield return new WaitForSeconds(.5f);

        InputSfx.SimulateHoldErase = true;
        // After the first character goes at once, the rest go every 0.05 s, so an 11-character
        // label empties about 0.5 s later.
        while (invItem.altLabel.Length > 0)
        {                    
            RemoveLastChar();           

            yield return new WaitForSeconds(.05f);
        }

        InputSfx.SimulateHoldErase = false;

        yield return new WaitForSeconds(.5f);

        foreach (char ch in finalName)
        {
            invItem.altLabel += ch;

            // Each typed character waits between 0.1 and 0.175 s.
            yield return new WaitForSeconds(.1f + Random.Range(0f, .075f));
        }

        CompleteName(invItem.id);
    }

    private void RemoveLastChar()
    {
        invItem.altLabel = invItem.altLabel.Remove(invItem.altLabel.Length - 1);
    }

    public void CompleteName(int itemId)
    {
        invItem = KickStarter.runtimeInventory.GetItem(itemId);

        invItem.altLabel = finalName;

        CompleteWriting();

        WritingNameUpdate.GetVariable("IsWritingFileName")?.SetValue(0);
    }

    private void CompleteWriting()
    {
        if (changeRoutine != null)
        {
            StopCoroutine(changeRoutine);
        }

        EventManager.OnBeforeLoading -= AbortWriting;
        // A stopped erase must not leave the held-erase sound on.
        InputSfx.SimulateHoldErase = false;
    }

    private void OnDestroy()
    {
        CompleteWriting();
    }

    private void AbortWriting(SaveFile savefile)
    {
        invItem.ForceAltLabelUntilSettingNextLineID = false;

        CompleteWriting();
    }
}
