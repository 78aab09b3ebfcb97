/*
 * Runs a five-tumbler lock-picking puzzle in a UI menu. A tumbler click, or with keyboard or
 * controller a change of selection, slides the pick under that tumbler. Update then steps a
 * per-frame state machine kept in the bool flags: first horizontal travel, then the bump phases
 * bBumpFirst, bBumpUp and bBumpDown, during which the tumbler rises and either locks at
 * buttonMaxHeight or falls back. CheckTumbler decides at click time whether the tumbler is next in
 * lockPickCombo's order. PuzzleSolved runs after every bump and either finishes the puzzle, drops
 * all tumblers, or just frees the pick for the next click.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AC;


public class LockPicking : MonoBehaviour {

    // Used to set the speed for lockpick to travel.
    public float lockPickSpeedX = 0.5f;
    /// <summary>
    /// Vertical pick speed in units per second during the bump; the first, downward phase of the
    /// bump uses half of it.
    /// </summary>
    public float lockPickSpeedY = 0.5f;
    /// <summary>
    /// Speed in units per second at which a tumbler rises, falls back after a bump, or drops during
    /// a reset.
    /// </summary>
    public float tumblerSpeed = 3f;
    /// <summary>
    /// Horizontal gap kept between the pick and its target: every move stops with the pick's x at
    /// lockPickTarget.x - offSetX, and MoveOrActivateTumbler compares against the same value.
    /// </summary>
    public float offSetX = 10f;
    /// <summary>
    /// Tumbler RectTransforms, indexed the same way as lockPickCombo; a button label ending in
    /// digit n maps to element n-1. The starting position of the first entry becomes the rest
    /// position for all of them.
    /// </summary>
    public List<RectTransform> buttonList;

    public RectTransform lockPick;
    /// <summary>
    /// Tumbler the pick is working on; FindButtonTumbler sets it on a click, and Update's
    /// controller branch sets it on a selection change.
    /// </summary>
    private RectTransform targetTumbler;


    /// <summary>
    /// Button of the click being handled. While it is non-null, OnMenuElementClick ignores further
    /// clicks; PuzzleSolved, or a move that ends without a bump, clears it.
    /// </summary>
    private MenuButton activeTumbler;

    // Lock State/check variables:
    //Where the lockpick has to go to.
    private Vector3 lockPickTarget;
    // All transforms original position.
    private Vector3 lockPickOrgPos;
    /// <summary>
    /// Rest position shared by all tumblers, captured from buttonList[0] in Awake; tumblers compare
    /// against its y and are snapped to all three components.
    /// </summary>
    private Vector3 buttonsOrgPos;

    // Sound clips for tumbler, easier to play it here instead of attaching separate sounds.
    public AudioClip buttonUp;
    public AudioClip buttonDown;
    public AudioClip solved;
    /// <summary>
    /// Sound component on this GameObject, fetched in Awake; all three clips play through it.
    /// </summary>
    private Sound source;

    /// <summary>
    /// Local y the pick climbs to in the upward phase of the bump.
    /// </summary>
    public float maxHeight;
    /// <summary>
    /// Local y at which a tumbler counts as locked; a rising tumbler overshoots it and is then
    /// either clamped back to it or dropped.
    /// </summary>
    public float buttonMaxHeight;


    // Set correct combo array size.
    private int[] lockPickCombo = new int[5];


    /// <summary>
    /// ID of the global boolean that InstantReset sets false and PuzzleSolved sets true once all
    /// tumblers are locked.
    /// </summary>
    private const int globalVariableID = 5;

    /// <summary>
    /// Direction of the horizontal move, chosen in MoveOrActivateTumbler.
    /// </summary>
    private bool bMoveRight;
    /// <summary>
    /// Set at the top of the bump when the tumbler should rise; cleared once the tumbler passes
    /// buttonMaxHeight.
    /// </summary>
    private bool bMoveUp;
    /// <summary>
    /// True once the pick has arrived under the target; this switches Update from horizontal travel
    /// to the bump branch.
    /// </summary>
    private bool bTargetReached;
    /// <summary>
    /// True while a move or bump is in progress; PuzzleSolved clears it.
    /// </summary>
    private bool bButtonPressed;
    /// <summary>
    /// Whether the current tumbler ends up locked. CheckTumbler sets it when the tumbler is next in
    /// order, and the bump sets it when the tumbler was already locked.
    /// </summary>
    private bool bButtonToggleOn;
    /// <summary>
    /// While this is true, Update only lowers tumblers to rest and does nothing else.
    /// </summary>
    private bool resetTumblers;

    /// <summary>
    /// True while a bump is running; the three phase flags below say which part of the bump is
    /// active.
    /// </summary>
    private bool bBump;
    private bool bBumpFirst;
    private bool bBumpDown;
    private bool bBumpUp;

    //Lock Into position variables.
    int nextInSequence;


    //Do a "bump" when lockpick reaches a state
    bool shouldBumpAtEndOfMove
    {
        // With mouse input, every arrival bumps. With keyboard or controller, only a click
        // (Activating) bumps, while a selection move (Moving) just parks the pick.
        get
        {
            return controllerAction == ControllerAction.Activating || KickStarter.settingsManager.inputMethod != InputMethod.KeyboardOrController;
        }
    }

    private enum ControllerAction
    {
        Moving,
        Activating,
        Idle
    }

    /// <summary>
    /// Idle lets Update follow the controller selection; Moving and Activating block that until the
    /// action ends.
    /// </summary>
    ControllerAction controllerAction = ControllerAction.Idle;

    //Used to Reset Slider if player opened and the slider wasn't completed.
    void Update () {
        // Each frame, every tumbler above rest drops by tumblerSpeed * Time.deltaTime, and any
        // tumbler at or below rest is snapped to it. The flag clears once five tumblers are at
        // rest in the same frame, and the early return pauses all other motion until then.
        if (resetTumblers)
        {
            int l_done = 0;

            // Every tumbler in the list drops back to the rest height.
            for (int i = 0; i < buttonList.Count; i++)
            {
                if (buttonList[i].transform.localPosition.y <= buttonsOrgPos.y) {
                    buttonList[i].transform.localPosition = new Vector3 (buttonsOrgPos.x, buttonsOrgPos.y, buttonsOrgPos.z);
                    l_done++;

                    if (l_done >= 5)
                        resetTumblers = false;
                } else {
                    buttonList[i].transform.Translate (new Vector3 (0, tumblerSpeed * Time.deltaTime * -1, 0));
                }
            }
            return;
        }

        // Keyboard or controller only: when idle and the event system selects a different
        // tumbler's parent, the pick starts moving there without bumping.
        if (controllerAction == ControllerAction.Idle && KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
        {
            // SingleOrDefault returns null when no tumbler parent is selected and throws if more
            // than one matches.
            var selectedTumbler = buttonList.SingleOrDefault(x => KickStarter.playerMenus.IsEventSystemSelectingObject(x.parent.gameObject));
            if (selectedTumbler != null && targetTumbler != selectedTumbler)
            {
                targetTumbler = selectedTumbler;
                // The target here is the parent's position, whereas a click targets the position
                // of the button's own RectTransform.
                lockPickTarget = selectedTumbler.parent.localPosition;
                bTargetReached = false;
                controllerAction = ControllerAction.Moving;

                MoveOrActivateTumbler();
            }
        }

        if (bButtonPressed && bTargetReached)
        {
            if (bBump)
            {
                // Phase 1: the pick dips at half speed to 1 unit below its start, then snaps back
                // to its start height so it can begin rising.
                if (bBumpFirst) //Move lockpick down
                {
                    lockPick.transform.Translate(0, lockPickSpeedY/2 * Time.deltaTime * -1, 0);

                    if (lockPick.transform.localPosition.y <= lockPickOrgPos.y - 1)
                    {
                        lockPick.transform.localPosition = new Vector3(lockPickTarget.x - offSetX, lockPickOrgPos.y, lockPickOrgPos.z);
                        bBumpFirst = false;
                        bBumpUp = true;
                    }

                }
                else if (bBumpUp) //Move lockpick up
                {
                    // Phase 2: the pick climbs to maxHeight. At the top, a tumbler already at
                    // buttonMaxHeight but not in turn is kept locked by setting bButtonToggleOn;
                    // any other tumbler is told to rise, and the up sound plays.
                    if (lockPick.localPosition.y < maxHeight)
                    {
                        lockPick.transform.Translate(0, lockPickSpeedY * Time.deltaTime, 0);
                    }
                    else
                    {
                        lockPick.localPosition = new Vector3(lockPickTarget.x - offSetX, maxHeight, lockPickOrgPos.z);
                        bBumpUp = false;
                        bBumpDown = true;

                        if (targetTumbler.localPosition.y == buttonMaxHeight && bButtonToggleOn == false)
                        {                          
                            bMoveUp = false;
                            bButtonToggleOn = true;
                        }
                        else
                        {
                            bMoveUp = true;
                            source.ChangeRelativeVolume(1f, 0f);
                            source.Play(buttonUp, false, 0);
                        }

                    }
                }
                else if (bBumpDown) //Move lockpick down
                {
                    // Phase 3: the pick returns to its start height, and the tumbler moves in the
                    // block below during this phase.
                    lockPick.transform.Translate(0, lockPickSpeedY * Time.deltaTime * -1, 0);

                    if (lockPick.localPosition.y <= lockPickOrgPos.y)
                    {
                        lockPick.localPosition = new Vector3(lockPickTarget.x - offSetX, lockPickOrgPos.y, lockPickOrgPos.z);
                        bBump = false;
                        bBumpDown = false;

                        // The tumbler only counts as locked if it is exactly at buttonMaxHeight;
                        // the clamp in the lock branch below makes that equality hold.
                        if (targetTumbler.localPosition.y == buttonMaxHeight && bButtonToggleOn == true)
                        {
                            PuzzleSolved(activeTumbler);
                            return;
                        }
                    }
                }
            }


            //All Check in one for readability.

            //Mouse: When mouse has reached target and bumped or lockpick is not supposed to bump or bumping is not completed
            //Controller: When controller has reached target and lockpick is not supposed to bump.


            if (shouldBumpAtEndOfMove && (bBumpDown || !bBump))
            {
                // This block runs during the pick's descent or after the bump has ended. A tumbler
                // that has fallen below rest is snapped back to rest, and once the bump is over,
                // PuzzleSolved ends the activation.
                if (targetTumbler.localPosition.y < buttonsOrgPos.y)
                {
                    targetTumbler.localPosition = new Vector3(buttonsOrgPos.x, buttonsOrgPos.y, buttonsOrgPos.z);

                    if (!bBump)
                    {
                        PuzzleSolved(activeTumbler);
                        return;
                    }

                }
                else if (!bMoveUp)
                {

                    if (bButtonToggleOn == true) //Lock Tumbler into place.
                    {
                        targetTumbler.localPosition = new Vector3(buttonsOrgPos.x, buttonMaxHeight, buttonsOrgPos.z);

                        if (!bBump)
                        {
                            PuzzleSolved(activeTumbler);
                            return;
                        }
                    }
                    else //Return tumbler to starting position
                    {
                        // A tumbler that was not in turn falls each frame until the below-rest
                        // branch catches it. The down sound plays only while CurrentClip is
                        // buttonUp.
                        targetTumbler.transform.Translate(0, tumblerSpeed * Time.deltaTime * -1, 0);

                        if (source.CurrentClip == buttonUp) {

                            source.ChangeRelativeVolume(1f, 0f);
                            source.Play(buttonDown, false, 0);
                        }
                    }


                }
                else if (bMoveUp)
                { //Move tumbler up
                    // The tumbler rises until it passes buttonMaxHeight; clearing bMoveUp then
                    // hands it to the lock branch or the fall-back branch above.
                    targetTumbler.transform.Translate(0, tumblerSpeed * Time.deltaTime, 0);

                    if (targetTumbler.localPosition.y > buttonMaxHeight) {
                        bMoveUp = false;
                    }
                }
            }

        }
        else if (bButtonPressed && !bTargetReached)
        {
            // Horizontal travel: the pick moves toward lockPickTarget.x - offSetX and is snapped
            // to that x once it reaches or passes it, which removes any overshoot from a large
            // frame step.
            if (bMoveRight)
            {
                lockPick.transform.Translate(lockPickSpeedX * Time.deltaTime, 0, 0);

                if (lockPick.localPosition.x >= lockPickTarget.x - offSetX)
                {
                    lockPick.localPosition = new Vector3(lockPickTarget.x - offSetX, lockPick.transform.localPosition.y, lockPickOrgPos.z);
                    bTargetReached = true;

                    //Script util:
                    if (shouldBumpAtEndOfMove)
                    {
                        // On arrival, a bump starts if one is wanted; otherwise the action ends
                        // here and the pick simply waits under the selected tumbler.
                        bBump = true;
                        bBumpFirst = true;
                    }
                    else
                    {
                        activeTumbler = null;
                        controllerAction = ControllerAction.Idle;
                    }
                }
            }
            else
            {//Move lockpick left
                lockPick.transform.Translate(lockPickSpeedX * Time.deltaTime * -1, 0, 0);

                if (lockPick.localPosition.x <= lockPickTarget.x - offSetX)
                {
                    lockPick.localPosition = new Vector3(lockPickTarget.x - offSetX, lockPick.transform.localPosition.y, lockPickOrgPos.z);
                    bTargetReached = true;

                    //Script util:
                    if (shouldBumpAtEndOfMove)
                    {
                        bBump = true;
                        bBumpFirst = true;
                    }
                    else
                    {
                        activeTumbler = null;
                        controllerAction = ControllerAction.Idle;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles clicks in the LockPicking menu other than Exit, and only when no tumbler is in
    /// progress. FindButtonTumbler must run before CheckTumbler, because CheckTumbler reads the
    /// targetTumbler it sets. With label Button3 and nextInSequence 0, tumbler index 2 locks only
    /// if lockPickCombo[2] is 0.
    /// </summary>
    public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed)
    {
        MenuButton menubutton = _element as MenuButton;
        if (_menu == PlayerMenus.GetMenuWithName("LockPicking") && menubutton.label != "Exit" && !activeTumbler)
        {
            controllerAction = ControllerAction.Activating;
            lockPickTarget = menubutton.GetRectTransform(0).transform.localPosition;
            activeTumbler = menubutton;
            FindButtonTumbler();
            CheckTumbler();
            MoveOrActivateTumbler();
        }
    }

    /// <summary>
    /// Starts an action. It picks the horizontal direction from the pick's x relative to the target
    /// x minus offSetX; when the pick is already exactly aligned, it skips travel and starts the
    /// bump at once.
    /// </summary>
    void MoveOrActivateTumbler()
    {
        bButtonPressed = true;

        if (lockPick.transform.localPosition.x != lockPickTarget.x - offSetX)
        {
            if (lockPick.transform.localPosition.x < lockPickTarget.x - offSetX)
            {
                bMoveRight = true;
            }
            else
            {
                bMoveRight = false;
            }

        }
        else
        {
            bTargetReached = true;

            //Script util:
            bBump = true;
            bBumpFirst = true;
        }
    }

    //Required to make sure everything resets on start.
    void OnEnable()
    {
        // Unity runs Awake before OnEnable, so buttonsOrgPos and source are already set when
        // InstantReset uses them.
        InstantReset();
        EventManager.OnMenuElementClick += OnMenuElementClick;
    }

    /// <summary>
    /// Puts the pick back and clears every flag so an interrupted bump does not carry over to the
    /// next enable. Tumbler positions are reset by InstantReset in OnEnable instead, and the combo
    /// is kept.
    /// </summary>
    void OnDisable()
    {
        lockPick.localPosition = new Vector3(lockPickOrgPos.x, lockPickOrgPos.y, lockPickOrgPos.z);

        bMoveRight = false;
        bMoveUp = false;
        bTargetReached = false;
        bButtonPressed = false;
        bButtonToggleOn = false;
        resetTumblers = false;
        bBump = false;
        bBumpFirst = false;
        bBumpDown = false;
        bBumpUp = false;

        activeTumbler = null;
        controllerAction = ControllerAction.Idle;

        EventManager.OnMenuElementClick -= OnMenuElementClick;
    }

    /// <summary>
    /// Snaps all tumblers to rest and clears the global flag and the sequence count. It also sets
    /// resetTumblers so Update's reset pass runs first; with five tumblers already at rest, that
    /// pass ends in one frame.
    /// </summary>
    void InstantReset()
    {

        for (int i = 0; i < buttonList.Count; i++)
        {
            buttonList[i].transform.localPosition = new Vector3(buttonsOrgPos.x, buttonsOrgPos.y , buttonsOrgPos.z);
        }

        if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
        {
            //Only used in keyboard to show what button is active. 
            targetTumbler = buttonList[0];
        }

        //Reset Lockpicking combo to false
        GlobalVariables.SetBooleanValue(globalVariableID, false, true);

        nextInSequence = 0;
        resetTumblers = true;
        // buttonDown plays only while CurrentClip is buttonUp, so this lets the first fall-back
        // play its sound.
        source.CurrentClip = buttonUp;
    }


    /// <summary>
    /// Compares the tumbler's required turn with nextInSequence. A match marks the tumbler to lock
    /// and advances the count; otherwise it will fall back. For example, with lockPickCombo[1] = 0
    /// and a count of 0, tumbler 1 matches and the count becomes 1. A tumbler not found in
    /// buttonList leaves bButtonToggleOn unchanged.
    /// </summary>
    void CheckTumbler()
    {
        int l_nextTumbler = buttonList.IndexOf(targetTumbler);

        if (l_nextTumbler == -1)
            return;

        if (lockPickCombo[l_nextTumbler] == nextInSequence)
        {
            bButtonToggleOn = true;
            nextInSequence++;
        }
        else
            bButtonToggleOn = false;
    }

    /// <summary>
    /// The label's last character gives a 1-based tumbler number, so for Button4 the digit 4
    /// selects buttonList[3]. Only the final character is read, and a non-digit logs a message and
    /// leaves targetTumbler unchanged.
    /// </summary>
    void FindButtonTumbler()
    {
        int l_tumbler;

        //Converts string (Button#)  into number by extracting the last character.
        if (!int.TryParse(activeTumbler.label.Substring(activeTumbler.label.Length - 1, 1), out l_tumbler))
        {
            Debug.Log("Error - Button name not in list or no button was found!");
            return;
        }

        int l_buttonIndex = l_tumbler - 1;
        targetTumbler = buttonList[l_buttonIndex];
    }

    /// <summary>
    /// Caches the rest positions and the Sound component that OnEnable's InstantReset needs, and
    /// draws the first combo.
    /// </summary>
    void Awake()
    {
        GenerateNewCombo();
        source = GetComponent<Sound>();
        buttonsOrgPos = buttonList[0].transform.localPosition;
        lockPickOrgPos = lockPick.GetComponent<RectTransform>().transform.localPosition;
    }

    /// <summary>
    /// Fills each slot of lockPickCombo with a draw from 0 to 4 and uses used_nbr to steer away
    /// from values already taken. A repeated 0 is redrawn from 1 to 4. A repeated 4 becomes 0 if 0
    /// is free; otherwise the same slot is drawn again through i--.
    /// </summary>
    void GenerateNewCombo()
    {
        bool[] used_nbr = new bool[5];

        for (int i = 0; i < lockPickCombo.Length; i++)
        {
            int generated_nbr = Random.Range(0, lockPickCombo.Length); //Generate random number
            //Conditions for getting distributed numbers. (Prevents same number from being 2 or more combo numbers)

            if (used_nbr[0] && generated_nbr == 0)
                generated_nbr = Random.Range(1, lockPickCombo.Length);
            if (used_nbr[1] && generated_nbr == 1)
                if (used_nbr[0])
                    generated_nbr = Random.Range(2, lockPickCombo.Length);
                else
                    generated_nbr = 0;
            if (used_nbr[2] && generated_nbr == 2)
                if (used_nbr[0] || used_nbr[1])
                    generated_nbr = Random.Range(3, lockPickCombo.Length);
                else
                    generated_nbr = Random.Range(0, 1);

            if (used_nbr[3] && generated_nbr == 3)
                if (used_nbr[0] || used_nbr[1] || used_nbr[2])
                    generated_nbr = 4;
                else
                    generated_nbr = Random.Range(0, 3);

            if (used_nbr[4] && generated_nbr == 4) {
                if (!used_nbr[0])
                    generated_nbr = 0;
                else
                {
                    i--;
                    continue;
                }
            }

            lockPickCombo.SetValue(generated_nbr, i);

            // Marks the value as used. If it was already used, the method logs a message and
            // returns, and the later slots keep their previous values.
            if (generated_nbr == 0 && !used_nbr[0])
                used_nbr[0] = true;
            else if (generated_nbr == 1 && !used_nbr[1])
                used_nbr[1] = true;
            else if (generated_nbr == 2 && !used_nbr[2])
                used_nbr[2] = true;
            else if (generated_nbr == 3 && !used_nbr[3])
                used_nbr[3] = true;
            else if (generated_nbr == 4 && !used_nbr[4])
                used_nbr[4] = true;
            else
            {
                Debug.Log("Obs! Generated Random Number Already exists!");
                return;
            }         

        }

    }

    /// <summary>
    /// Ends every bump, not only the last. With nextInSequence at 5, all tumblers are locked: the
    /// global flag is set, a new combo is drawn and the menu closes. Otherwise, a tumbler whose
    /// turn is at or after nextInSequence was an unlocked tumbler pushed out of turn, so all
    /// tumblers drop and counting restarts. At count 2, for example, a tumbler with turn 3 causes a
    /// reset and one with turn 0 does not.
    /// </summary>
    void PuzzleSolved(MenuElement _tumbler)
    {
        bButtonPressed = false;
        bTargetReached = false;
        bButtonToggleOn = false;

        if (nextInSequence == 5)
        {
            GlobalVariables.SetBooleanValue(globalVariableID, true, true);
            source.ChangeRelativeVolume(0.6f, 0f);
            source.Play(solved, false, 0);
            GenerateNewCombo();
            _tumbler.ParentMenu.TurnOff();
        }
        else if (nextInSequence > 0 && lockPickCombo[buttonList.IndexOf(targetTumbler)] > nextInSequence - 1)
        {
            nextInSequence = 0;
            resetTumblers = true;
        }

        // Clearing these lets the next click or controller selection start a new action.
        activeTumbler = null;
        controllerAction = ControllerAction.Idle;
    }

}
