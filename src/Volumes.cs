/*
 * Holds per-clip volume factors keyed by the audio asset's name. AnimEvents.PlaySoundBase looks up
 * the clip's name here, uses 1.0 when it is absent, and multiplies the factor by its modifier to
 * set the sound's relative volume. Example: aDormRoomDoorClose played through PlaySoundScaled on a
 * parent with x scale 0.5 gets 0.4 × 0.5 = 0.2.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Volumes
{
    /// <summary>
    /// Public and mutable, so entries can be changed at runtime. Keys use the dictionary's default
    /// ordinal comparison, so a name must match the clip's name exactly, case included.
    /// </summary>
    public static Dictionary<string, float> list;
    static Volumes()
    {
        // Add throws on a repeated key, and an exception here fails the static constructor, making
        // every later use of Volumes throw. A new name must not already be listed.
        list = new Dictionary<string, float>();
        // Factors run from 0.05 to 0.9, so at the same modifier every listed clip plays quieter
        // than an unlisted one.
        list.Add("aDormRoomDoorClose", 0.4f);
        list.Add("aDormRoomDoorOpen", 0.4f);
        list.Add("aKeyboardClatterLoop", 0.2f);
        list.Add("aLetterFall", 0.5f);
        list.Add("aAlarmClock", 0.2f);
        list.Add("aAtticLightSwitch", 0.35f);
        list.Add("aLampTopPutDown", 0.7f);
        list.Add("aGrabBook", 0.4f);
        list.Add("aFrontDoorClose", 0.4f);
        list.Add("aBikeStartFadeOut", 0.5f);
        list.Add("aBikeGrabHelmet", 0.4f);
        list.Add("aBikeSuspension", 0.3f);
        list.Add("aBikeEnd", 0.4f);
        list.Add("aBikeHelmDown", 0.3f);
        list.Add("aBikeHelmGrab", 0.5f);
        list.Add("aBikeHelmOff", 0.2f);
        list.Add("aBikeHelmOn", 0.2f);
        list.Add("aSwallow1", 0.35f);
        list.Add("aSwallow2", 0.1f);
        list.Add("aKathySitCouch", 0.2f);
        // Shares the lowest factor, 0.05, with aPhoneRing and aNmStatic1.
        list.Add("aGooberScratch", 0.05f);
        list.Add("aStrain1", 0.3f);
        list.Add("aStrain2", 0.3f);
        list.Add("aExhale", 0.75f);
        list.Add("aInhale", 0.25f);
        list.Add("aZippo_lighter", 0.3f);
        list.Add("aStungun", 0.2f);
        list.Add("aGrabKeys", 0.7f);
        list.Add("aStunGunHit", 0.65f);
        list.Add("aStunGunCharge", 0.65f);
        // Shares the highest factor, 0.9, with aSafeOpen2.
        list.Add("aDoubleDoorsOpen", 0.9f);
        list.Add("aDoubleDoorsClose", 0.3f);
        list.Add("aKeyInLock", 0.7f);
        list.Add("aTakePoliceReport", 0.55f);
        list.Add("aTakeStuff", 0.2f);
        list.Add("aSplash", 0.45f);
        list.Add("aSlideBucket", 0.7f);
        list.Add("aBoardFall", 0.1f);
        list.Add("aJailDoor", 0.25f);
        list.Add("aUnlock", 0.6f);
        list.Add("aCabin_door_close", 0.35f);
        list.Add("aRepairDrawing", 0.5f);
        list.Add("aFoundPainting", 0.4f);
        list.Add("aPutTapeIn", 0.4f);
        list.Add("aStatic_tape", 0.2f);
        list.Add("aSuitcaseOpen", 0.3f);
        list.Add("aCodeLock", 0.3f);
        list.Add("aLockOpen", 0.3f);
        list.Add("aSuitcaseLidOpen", 0.3f);
        list.Add("aPhoneBookClose", 0.3f);
        list.Add("aPhoneRing", 0.05f);
        list.Add("aPressBackspace", 0.4f);
        list.Add("aMonitorButton", 0.4f);
        list.Add("aTrashRustle", 0.2f);
        list.Add("aBedroomDoorClose", 0.6f);
        list.Add("aBedroomDoorOpen", 0.6f);
        list.Add("aBedroomDoorSqueak", 0.2f);
        list.Add("aBedroomDoorSqueakClose", 0.2f);
        list.Add("aBillPaintingScream", 0.4f);
        list.Add("aTakeFlower", 0.4f);
        list.Add("aSquirrelMove", 0.3f);
        list.Add("aAmbientDread", 0.2f);
        list.Add("aMetalDoorOpen", 0.4f);
        list.Add("aKathyPunch", 0.2f);
        list.Add("aDaddyWalkCrack", 0.4f);
        list.Add("aNotePoem", 0.5f);
        list.Add("aFoundSinkhole", 0.7f);
        list.Add("aPourThinner", 0.5f);
        list.Add("aCageRaise", 0.7f);
        list.Add("aCageCrash", 0.7f);
        list.Add("aScarabShatter", 0.15f);
        list.Add("aKeyDrop", 0.3f);
        list.Add("aKidDrop", 0.7f);
        list.Add("aScaryLoop", 0.8f);
        list.Add("aSearchBox", 0.1f);
        list.Add("aTakePen", 0.6f);
        list.Add("aElevatorUp", 0.3f);
        list.Add("aElevatorDown", 0.3f);
        list.Add("aPadlockOpen", 0.4f);
        list.Add("aPaintingIgnite", 0.7f);
        list.Add("aGears", 0.4f);
        list.Add("aNmStatic1", 0.05f);
        list.Add("aNmStatic2", 0.1f);
        list.Add("aNmStatic3", 0.1f);
        list.Add("aKathyStab", 0.45f);
        list.Add("aMomFall", 0.3f);
        list.Add("aTakeScarab", 0.5f);
        // aSafeopen and aSafeOpen2 differ in case and suffix, so they are separate keys with
        // separate factors.
        list.Add("aSafeopen", 0.4f);
        list.Add("aSafeOpen2", 0.9f);
        list.Add("aBagClose", 0.2f);
        list.Add("aBagOpen", 0.7f);
        list.Add("aInvScroll", 0.6f);
        list.Add("aMenuCursorHover", 0.2f);
        list.Add("aAdd_program", 0.2f);
        list.Add("aSearch_hit", 0.4f);
        list.Add("aLogin", 0.4f);
        list.Add("aPageTurn", 0.4f);
    }
}
