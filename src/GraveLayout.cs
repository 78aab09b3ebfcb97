/*
 * Drives a three-stage grave-and-poem puzzle menu built on Adventure Creator menus, and swaps in
 * an alternate layout on phone-sized devices. The stage comes from the component variable behind
 * puzzlesSolved. UpdatePuzzle shows or hides menu elements by title substring for that stage.
 * OnMenuElementClick adds or removes points from the counters for each grave, date or digit click,
 * and "Confirm" compares those counters with targetCount to advance the stage or play a hint list.
 * UpdateBigUI copies layout, sprites, fonts and origin positions from whichever child layout
 * matches the device size, and it must run before UpdatePoem so that the stage image it sets can
 * be overridden. Event hooks are added in OnEnable and removed in OnDisable.
 */
using AC;
using FIMSpace;
using Rewired;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// MonoBehaviour that owns the puzzle's selection counters and moves the poem, grave-note and digit
/// panels between their stored origin positions and alternate positions.
/// </summary>
public class GraveLayout : MonoBehaviour
{
    /// <summary>
    /// Sketch image shown once puzzlesSolved is 1. UpdateBigUI replaces it with the matching
    /// layout's value.
    /// </summary>
    public TranslationImages CrossHighlighted;
    /// <summary>
    /// Sketch image shown once puzzlesSolved is 2. UpdateBigUI replaces it with the matching
    /// layout's value.
    /// </summary>
    public TranslationImages DatesUnderlined;
    /// <summary>
    /// Sketch image shown once puzzlesSolved is 3. UpdateBigUI replaces it with the matching
    /// layout's value.
    /// </summary>
    public TranslationImages CodeUnderlined;

    /// <summary>
    /// Called with "Call" when Confirm advances a stage, and also as the fallback response for
    /// wrong answers that fit no hint.
    /// </summary>
    public CallAL solvedPuzzlePartAL;
    /// <summary>
    /// Played when three dates are selected and all of them count toward birthSelectCount.
    /// </summary>
    public CallAL birthCountHintAL;
    /// <summary>
    /// Played when the digit sequence holds the same two-character pair twice.
    /// </summary>
    public CallAL doubleDigitHintAL;
    public CallAL digitAmountHintAL;
    public CallAL correctYearHintAL;
    /// <summary>
    /// Played on Confirm when selectCount is zero, as long as no earlier branch matched.
    /// </summary>
    public CallAL noSelectionHintAL;

    public LabelButton digitSequence;

    /// <summary>
    /// Text child of digitSequence, found in Awake. Every digit click appends two characters to it.
    /// </summary>
    [NonSerialized] public Text txtDigitSequence;

    /// <summary>
    /// Image on this same GameObject. SetImage swaps it between the stage sketches.
    /// </summary>
    private TranslatedImage graveLayoutSketch;

    /// <summary>
    /// Holds the PoemPuzzlesSolved#? counter and the variable at index 4 that ClearSelection and
    /// Confirm write.
    /// </summary>
    public Variables compVariables = null;

    /// <summary>
    /// Colours for poems that are not part of the current stage.
    /// </summary>
    public ColorBlock inactive;
    /// <summary>
    /// Taken from firstPoem in Awake, so it holds whatever colours that button had when the
    /// component woke.
    /// </summary>
    [HideInInspector] public ColorBlock active;

    public LabelButton firstPoem;
    public LabelButton secondPoem;
    public LabelButton thirdPoem;

    /// <summary>
    /// Not used by any code in this class.
    /// </summary>
    public RectTransform dateParent;
    public RectTransform graveSpotParent;
    public RectTransform digitsParent;
    /// <summary>
    /// Origin of the grave-note panel, first taken in Awake. UpdateBigUI replaces it with the
    /// matching layout's value.
    /// </summary>
    private Vector3 graveNotesOrgPos;
    private Vector3 digitParentOrgPos;

    /// <summary>
    /// Running score. Correct picks add one and wrong picks subtract one, so it equals targetCount
    /// only when the picks balance out correctly.
    /// </summary>
    public int selectCount = 0;
    /// <summary>
    /// Counts date toggles and digit clicks, whether right or wrong. Grave toggles never change it.
    /// </summary>
    public int totSelectCount = 0;
    /// <summary>
    /// Counts selected dates among Date1–4 and Date9–12.
    /// </summary>
    public int birthSelectCount = 0;
    /// <summary>
    /// Score that Confirm needs: 5 for stage 0 and 3 for stages 1 and 2.
    /// </summary>
    public int targetCount;

    /// <summary>
    /// Set when a digit pair is entered twice. Only ClearSelection resets it.
    /// </summary>
    [NonSerialized] public bool doubleDigits = false;

    /// <summary>
    /// Stage counter stored in compVariables rather than in this component, so it lives wherever
    /// that variable is kept. The shown code uses the values 0 to 3.
    /// </summary>
    public int puzzlesSolved
    {
        get { return compVariables.GetVariable("PoemPuzzlesSolved#?").IntegerValue; }
        set { compVariables.GetVariable("PoemPuzzlesSolved#?").IntegerValue = value; }
    }

    /// <summary>
    /// Container for the three poem buttons. It moves 60 units between the topped and centred
    /// positions.
    /// </summary>
    public RectTransform poemParent;
    private Vector3 poemCentered;
    private Vector3 poemOrgPos;

    /// <summary>
    /// Where the poem container currently sits: at its origin (Topped) or 60 units lower (Centred).
    /// </summary>
    public enum PoemState
    {
        Topped,
        Centred
    };

    public PoemState currentState;

    /// <summary>
    /// Sets the view from the stage and from whether the toggle panel is showing. Before the final
    /// stage, a visible panel means puzzle mode: elements are refreshed, picks are reset and the
    /// poem goes to the top. A hidden panel centres the poem alone. At stage 3 only the puzzle
    /// refresh runs, so the poem and the selection are not moved or cleared.
    /// </summary>
    private void UpdatePoem()
    {
        // "GravTogglePanel" does not contain "Grave", so the title loops elsewhere in this class
        // never show or hide it.
        MenuElement graveTogglePanel = PlayerMenus.GetElementWithName("GraveLayout", "GravTogglePanel");

        if (graveTogglePanel == null)
            return;

        if (puzzlesSolved != 3)
        {
            if (graveTogglePanel.IsVisible)
            {
                // UpdatePuzzle runs before ClearSelection. Because ClearSelection empties the
                // digit text only below stage 3, a solved sequence is not wiped.
                UpdatePuzzle();
                ClearSelection();
                selectCount = 0;
                TopPoem();
            }
            else
                CentrePoem();
        }

        else
            UpdatePuzzle();

    }

    /// <summary>
    /// Gives all three poems the active colours. Used when the poem is centred, where no single
    /// stage is highlighted.
    /// </summary>
    public void ResetTextColor()
    {
        firstPoem.colors = active;
        secondPoem.colors = active;
        thirdPoem.colors = active;
    }

    /// <summary>
    /// Same order as OnEnable: the layout is applied first, so the stage image UpdatePuzzle then
    /// sets is the one that stays.
    /// </summary>
    public void OnFinishLoading()
    {
        UpdateBigUI();
        UpdatePoem();
    }

    /// <summary>
    /// Reacts only to the stage counter. For example, Confirm's puzzlesSolved++ goes through the
    /// setter onto this variable.
    /// </summary>
    public void OnVariableChange(GVar var)
    {
        if (var == compVariables.GetVariable("PoemPuzzlesSolved#?"))
        {
            UpdatePoem();
        }
    }

    /// <summary>
    /// Moves the poem 60 units down and shows only poem elements. Matching follows the else-if
    /// order, so a title that contains both "Grave" and "Poem" is hidden. Titles that match none of
    /// the words are left as they are.
    /// </summary>
    public void CentrePoem()
    {
        poemParent.localPosition = poemCentered;
        currentState = PoemState.Centred;

        ResetTextColor();

        foreach (MenuElement element in PlayerMenus.GetMenuWithName("GraveLayout").elements)
        {
            if (element.title.Contains("Grave"))
                element.Hide(0);
            else if (element.title.Contains("Date"))
                element.Hide(0);
            else if (element.title.Contains("Digit"))
                element.Hide(0);
            else if (element.title.Contains("Poem"))
                element.Show(0);
            else if (element.title.Contains("BottomButtons"))
                element.Hide(0);

        }
    }

    /// <summary>
    /// Returns the poem to its origin and closes the Pause menu instantly, since the transition
    /// time passed is zero.
    /// </summary>
    public void TopPoem()
    {
        poemParent.localPosition = poemOrgPos;
        currentState = PoemState.Topped;

        PlayerMenus.GetMenuWithName("Pause").TurnOff(true, 0);
    }

    /// <summary>
    /// Moves the grave notes aside while the SafeNumPad menu is open. On a phone the panel goes to
    /// x = -75 and half its height less 3 (a 200-high panel sits at y = 97). The digits keep the
    /// offset they had at their origins, and the image is filled halfway from the right so only its
    /// right half shows. Otherwise both panels shift by (40, 35).
    /// </summary>
    public void GraveNotesBySafe()
    {
        if (Utility.IsDevicePhoneSize)
        {
            graveSpotParent.localPosition = new Vector3(-75f, (graveSpotParent.sizeDelta.y / 2f) - 3f, 0f);
            digitsParent.localPosition = graveSpotParent.localPosition + (digitParentOrgPos - graveNotesOrgPos);

            TranslatedImage img = graveSpotParent.GetComponent<TranslatedImage>();
            if (img != null)
            {
                img.type = Image.Type.Filled;
                img.fillMethod = Image.FillMethod.Horizontal;
                img.fillOrigin = (int)Image.OriginHorizontal.Right;
                img.fillAmount = 0.5f;
            }
        }
        else
        {
            graveSpotParent.localPosition = graveNotesOrgPos + new Vector3(40f, 35f);
            digitsParent.localPosition = digitParentOrgPos + new Vector3(40f, 35f);
        }
    }

    /// <summary>
    /// Undoes GraveNotesBySafe. On a phone at stage 3 the panel is centred at x = 0, one unit lower
    /// than the safe position, and shown in full. Every other case puts both panels back at their
    /// stored origins.
    /// </summary>
    public void ResetPosGraveNotes()
    {
        if (Utility.IsDevicePhoneSize && puzzlesSolved == 3)
        {
            graveSpotParent.localPosition = new Vector3(0f, (graveSpotParent.sizeDelta.y / 2f) - 4f, 0f);
            // Keeps the digits panel at the same offset from the grave panel that they had at
            // their origins.
            digitsParent.localPosition = graveSpotParent.localPosition + (digitParentOrgPos - graveNotesOrgPos);

            TranslatedImage img = graveSpotParent.GetComponent<TranslatedImage>();
            if (img != null)
                img.fillAmount = 1f;
        }
        else
        {
            graveSpotParent.localPosition = graveNotesOrgPos;
            digitsParent.localPosition = digitParentOrgPos;
        }
    }

    /// <summary>
    /// Records the origin positions before any layout change. UpdateBigUI later overwrites them
    /// from the matching layout, and every reset goes back to whichever values were stored last.
    /// </summary>
    private void Awake()
    {
        poemOrgPos = poemParent.localPosition;
        // The centred spot is 60 units below the topped one.
        poemCentered = poemOrgPos + new Vector3(0, -60f, 0);
        currentState = PoemState.Topped;
        graveNotesOrgPos = graveSpotParent.localPosition;
        digitParentOrgPos = digitsParent.localPosition;

        active = firstPoem.colors;
        graveLayoutSketch = GetComponent<TranslatedImage>();

        txtDigitSequence = digitSequence.GetComponentInChildren<Text>();
    }

    /// <summary>
    /// Picks the child Variables component whose BigUIEnabled matches the device size; if several
    /// match, the last one wins. It then copies the sketch images, the RectTransform settings,
    /// button sprites and fonts, and the origin positions from that layout onto the live one. If
    /// nothing matches, only the safe-numpad shift runs.
    /// </summary>
    private void UpdateBigUI()
    {
        Menu graveLayoutMenu = PlayerMenus.GetMenuWithName("GraveLayout");
        // Leaves if the menu or its runtime canvas does not exist yet, for example before the menu
        // has been built.
        if (!graveLayoutMenu || !graveLayoutMenu.RuntimeCanvas)
            return;

        Variables[] varList = graveLayoutMenu.RuntimeCanvas.GetComponentsInChildren<Variables>(true);
        // True on phone-sized devices. It chooses which layout variant to copy and which German
        // digit spacing to use.
        bool isBigUIOn = Utility.IsDevicePhoneSize;
        GameObject enabledUI = null;

        foreach (Variables v in varList)
        {
            GVar bigUIEnabled = v.GetVariable("BigUIEnabled");
            if (bigUIEnabled != null)
            {
                if (bigUIEnabled.BooleanValue == isBigUIOn)
                    enabledUI = v.gameObject;
            }
        }

        if (enabledUI != null)
        {
            // The two transform lists are matched by index, so the live hierarchy and the variant
            // must list their children in the same order. If the lengths differ, the extra entries
            // on the longer side are left untouched.
            RectTransform[] sourceTransforms = this.gameObject.transform.parent.gameObject.GetComponentsInChildren<RectTransform>(true);
            RectTransform[] bigUITransforms = enabledUI.GetComponentsInChildren<RectTransform>(true);
            GraveLayout bigUIGraveLayout = enabledUI.GetComponentInChildren<GraveLayout>(true);
            TranslatedImage bigUITranslatedImage = enabledUI.GetComponentInChildren<TranslatedImage>(true);

            // Takes the variant's stage images so that later SetImage calls use the art for that
            // size.
            CrossHighlighted = bigUIGraveLayout.CrossHighlighted;
            DatesUnderlined = bigUIGraveLayout.DatesUnderlined;
            CodeUnderlined = bigUIGraveLayout.CodeUnderlined;

            switch (puzzlesSolved)
            {
                case 1:
                    graveLayoutSketch.SetImage(CrossHighlighted);
                    break;
                case 2:
                    graveLayoutSketch.SetImage(DatesUnderlined);
                    break;
                case 3:
                    graveLayoutSketch.SetImage(CodeUnderlined);
                    break;
                default:
                    // Stage 0 has no stage image, so the variant's own base translations are used.
                    graveLayoutSketch.SetImage(bigUITranslatedImage.Translations);
                    break;
            }

            for (int i = 0; i < sourceTransforms.Length && i < bigUITransforms.Length; i++)
            {
                sourceTransforms[i].pivot = bigUITransforms[i].pivot;
                sourceTransforms[i].sizeDelta = bigUITransforms[i].sizeDelta;
                sourceTransforms[i].anchorMin = bigUITransforms[i].anchorMin;
                sourceTransforms[i].anchorMax = bigUITransforms[i].anchorMax;
                sourceTransforms[i].anchoredPosition = bigUITransforms[i].anchoredPosition;
                // localPosition is written after anchoredPosition, so the variant's local position
                // is the one that takes effect.
                sourceTransforms[i].localPosition = bigUITransforms[i].localPosition;

                CustomButton srcButton = sourceTransforms[i].GetComponent<CustomButton>();
                if (srcButton)
                {
                    CustomButton bigUIButton = bigUITransforms[i].GetComponent<CustomButton>();
                    if (bigUIButton)
                    {
                        srcButton.transition = bigUIButton.transition;
                        srcButton.spriteState = bigUIButton.spriteState;

                        if (srcButton.image && bigUIButton.image)
                        {
                            srcButton.image.sprite = bigUIButton.image.sprite;
                        }
                    }
                }

                Text srcText = sourceTransforms[i].GetComponent<Text>();
                if (srcText)
                {
                    Text bigUIText = bigUITransforms[i].GetComponent<Text>();
                    if (bigUIText)
                    {
                        srcText.font = bigUIText.font;
                    }
                }

            }

            // Replace inspector variables. Should be used sparingly
            GraveLayout graveLayout = enabledUI.GetComponentInChildren<GraveLayout>(true);
            if (graveLayout)
            {
                // Takes the origins from the variant so that TopPoem, CentrePoem and
                // ResetPosGraveNotes return to the positions of the active layout. The centred
                // spot is worked out again, 60 units below.
                poemOrgPos = graveLayout.poemParent.localPosition;
                poemCentered = poemOrgPos + new Vector3(0, -60f, 0);
                graveNotesOrgPos = graveLayout.graveSpotParent.localPosition;
                digitParentOrgPos = graveLayout.digitsParent.localPosition;
            }

            // Adjust digit order to language instead of translating
            if (AC.Options.GetLanguageName() == "German")
            {
                // Start x of each three-button group. Buttons within a group are spaced digitWidth
                // apart: Digit1 to Digit3 sit at -46, -36 and -26, or at -61, -43 and -25 on a
                // phone.
                int[] buttonPos = new int[3] { -46, -96, 21 };
                int digitWidth = 10;

                if (isBigUIOn)
                {
                    buttonPos = new int[3] { -61, -129, 36 };
                    digitWidth = 18;
                }

                foreach (MenuElement element in graveLayoutMenu.elements)
                {
                    if (element.title.Contains("Digit"))
                    {
                        MenuButton menuButton = element as MenuButton;
                        if (menuButton)
                        {
                            RectTransform buttonTransform = menuButton.uiButton.GetComponent<RectTransform>();

                            // Zero stands for "not one of Digit1–Digit9" and leaves the button
                            // where it is. None of the shown start and spacing values produces
                            // zero.
                            int newValue = 0;
                            switch (element.title)
                            {
                                case "Digit1":
                                    newValue = buttonPos[0];
                                    break;
                                case "Digit2":
                                    newValue = buttonPos[0] + digitWidth;
                                    break;
                                case "Digit3":
                                    newValue = buttonPos[0] + (digitWidth * 2);
                                    break;
                                case "Digit4":
                                    newValue = buttonPos[1];
                                    break;
                                case "Digit5":
                                    newValue = buttonPos[1] + digitWidth;
                                    break;
                                case "Digit6":
                                    newValue = buttonPos[1] + (digitWidth * 2);
                                    break;
                                case "Digit7":
                                    newValue = buttonPos[2];
                                    break;
                                case "Digit8":
                                    newValue = buttonPos[2] + digitWidth;
                                    break;
                                case "Digit9":
                                    newValue = buttonPos[2] + (digitWidth * 2);
                                    break;
                                default:
                                    newValue = 0;
                                    break;
                            }

                            if (newValue != 0)
                            {
                                buttonTransform.anchoredPosition = new Vector2(newValue, buttonTransform.anchoredPosition.y);
                            }
                        }
                    }
                }
            }
        }

        // Move safe numpad notes
        if (PlayerMenus.IsMenuEnabled("SafeNumPad"))
            GraveNotesBySafe();
    }

    /// <summary>
    /// Input-method and language changes both rebuild the layout, because both can change which
    /// variant or digit spacing applies.
    /// </summary>
    public void OnInputChanged(InputMethod newMethod) => UpdateBigUI();
    private void OnLanguageChanged(int language) => UpdateBigUI();

    /// <summary>
    /// Applies the layout and then the stage as soon as the component is enabled, so the menu is
    /// right without waiting for an event.
    /// </summary>
    private void OnEnable()
    {
        EventManager.OnMenuElementClick += OnMenuElementClick;
        EventManager.OnVariableChange += OnVariableChange;
        EventManager.OnFinishLoading += OnFinishLoading;
        EventManager.OnChangeLanguage += OnLanguageChanged;
        RewiredInputListener.InputMethodChanged += OnInputChanged;
        UpdateBigUI();
        UpdatePoem();
    }

    /// <summary>
    /// Removes every handler OnEnable added, so a disabled component gets no more events.
    /// </summary>
    private void OnDisable()
    {
        EventManager.OnMenuElementClick -= OnMenuElementClick;
        EventManager.OnVariableChange -= OnVariableChange;
        EventManager.OnFinishLoading -= OnFinishLoading;
        EventManager.OnChangeLanguage -= OnLanguageChanged;
        RewiredInputListener.InputMethodChanged -= OnInputChanged;
    }

    /// <summary>
    /// Shows the stage-1 sketch and resets the picks. targetCount is set to 3 after UpdatePuzzle,
    /// so it is 3 even if UpdatePuzzle set it to 5 at stage 0.
    /// </summary>
    public void SolveFirstPuzzle()
    {
        graveLayoutSketch.SetImage(CrossHighlighted);

        ClearSelection();
        UpdatePuzzle();
        targetCount = 3;
    }

    /// <summary>
    /// Same as SolveFirstPuzzle, but it shows the dates-underlined sketch.
    /// </summary>
    public void SolveSecondPuzzle()
    {
        graveLayoutSketch.SetImage(DatesUnderlined);

        ClearSelection();
        UpdatePuzzle();
        targetCount = 3;
    }

    /// <summary>
    /// Same as SolveFirstPuzzle, but it shows the code-underlined sketch.
    /// </summary>
    public void SolveThirdPuzzle()
    {
        graveLayoutSketch.SetImage(CodeUnderlined);

        ClearSelection();
        UpdatePuzzle();
        targetCount = 3;
    }

    /// <summary>
    /// Resets all counters and the index-4 variable. Below stage 3 it also switches off every grave
    /// and date toggle and empties the digit text; at stage 3 the toggles and text are left as they
    /// are.
    /// </summary>
    public void ClearSelection()
    {
        if (puzzlesSolved < 3)
        {
            Menu menu = PlayerMenus.GetMenuWithName("GraveLayout");

            if (menu != null)
            {
                // Takes elements whose titles contain "Grave", plus "Date" elements other than
                // "DatesPanel", and casts each one to MenuToggle.
                foreach (MenuToggle toggle in menu.elements.Where(x => x.title.Contains("Grave") || (x.title.Contains("Date") && x.title != "DatesPanel")).Cast<MenuToggle>().ToList())
                {
                    toggle.isOn = false;
                }
            }

            txtDigitSequence.text = "";
        }

        compVariables.GetVariable(4).BooleanValue = false;

        selectCount = 0;
        totSelectCount = 0;
        birthSelectCount = 0;
        doubleDigits = false;
    }

    /// <summary>
    /// Sets targetCount, the poem colours, the visible elements and the sketch for the current
    /// stage. Each stage has its own branch. Element matching follows the same else-if order as in
    /// CentrePoem, so the first word found in a title decides what happens to it.
    /// </summary>
    public void UpdatePuzzle()
    {
        Menu menu = PlayerMenus.GetMenuWithName("GraveLayout");

        if (menu == null)
            return;

        if (puzzlesSolved == 0)
        {
            // Stage 0 needs a score of 5. The graves that add a point when switched on are Grave2,
            // 5, 6, 7 and 10. Choosing exactly those five reaches 5; adding any other grave except
            // Grave8 takes a point away.
            targetCount = 5;

            firstPoem.colors = active;
            secondPoem.colors = inactive;
            thirdPoem.colors = inactive;

            foreach (MenuElement element in menu.elements)
            {
                if (element.title.Contains("Grave"))
                    element.Show(0);
                else if (element.title.Contains("Date"))
                    element.Hide(0);
                else if (element.title.Contains("Poem"))
                {
                    // Poem exit elements stay hidden while a puzzle stage is active.
                    if (element.title.Contains("Exit"))
                        element.Hide(0);
                    else
                        element.Show(0);
                }
                else if (element.title.Contains("Digit"))
                    element.Hide(0);
                else if (element.title.Contains("BottomButtons"))
                    element.Show(0);
            }
        }

        else if (puzzlesSolved == 1)
        {
            // Stage 1 needs a score of 3. The only dates that add a point when switched on are
            // Date2, Date9 and Date11.
            targetCount = 3;

            firstPoem.colors = inactive;
            secondPoem.colors = active;
            thirdPoem.colors = inactive;

            foreach (MenuElement element in menu.elements)
            {
                if (element.title.Contains("Grave"))
                    element.Hide(0);
                else if (element.title.Contains("Date"))
                    element.Show(0);
                else if (element.title.Contains("Poem"))
                {
                    if (element.title.Contains("Exit"))
                        element.Hide(0);
                    else
                        element.Show(0);
                }
                else if (element.title.Contains("Digit"))
                    element.Hide(0);
                else if (element.title.Contains("BottomButtons"))
                    element.Show(0);
            }
            // The previous stage's sketch stays up until this stage is solved.
            graveLayoutSketch.SetImage(CrossHighlighted);
        }

        else if (puzzlesSolved == 2)
        {
            // Stage 2 ignores this target on Confirm's first test. The target is used only to
            // count digit clicks through totSelectCount.
            targetCount = 3;

            firstPoem.colors = inactive;
            secondPoem.colors = inactive;
            thirdPoem.colors = active;

            foreach (MenuElement element in menu.elements)
            {
                if (element.title.Contains("Grave"))
                    element.Hide(0);
                else if (element.title.Contains("Date"))
                    element.Hide(0);
                else if (element.title.Contains("Poem"))
                {
                    if (element.title.Contains("Exit"))
                        element.Hide(0);
                    else
                        element.Show(0);
                }
                else if (element.title.Contains("Digit"))
                    element.Show(0);
                else if (element.title.Contains("BottomButtons"))
                    element.Show(0);
            }
            graveLayoutSketch.SetImage(DatesUnderlined);

        }

        else if (puzzlesSolved == 3)
        {
            // The final stage always shows this fixed sequence, the same string Confirm accepts.
            txtDigitSequence.text = "611122";

            foreach (MenuElement element in menu.elements)
            {
                if (element.title.Contains("Grave"))
                    element.Hide(0);
                else if (element.title.Contains("Date"))
                    element.Hide(0);
                else if (element.title.Contains("Poem"))
                    element.Hide(0);
                else if (element.title.Contains("Digit"))
                {
                    // Of the digit elements, only the sequence display and its panel stay visible.
                    // The clickable digits are hidden.
                    if (element.title == "DigitSequence" || element.title == "DigitPanel")
                        element.Show(0);
                    else
                        element.Hide(0);
                }
                else if (element.title.Contains("BottomButtons"))
                    element.Hide(0);
            }

            graveLayoutSketch.SetImage(CodeUnderlined);
        }
    }

    /// <summary>
    /// Handles clicks in the GraveLayout menu until stage 3. Grave and date toggles change the
    /// counters by their label and state. Digit buttons append a pair to the sequence. "Confirm"
    /// checks the answer and "Clear" resets everything. Clicks from other menus are ignored.
    /// </summary>
    void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int _buttonPressed)
    {
        if (_menu.title == "GraveLayout" && puzzlesSolved < 3)
        {
            if (_element.title.Contains("Grave"))
            {
                // The label includes its toggle state, and each state has its own case with the
                // opposite step. For example, Grave2 adds one on "On" and takes one away on "Off",
                // so turning it on and then off again leaves the score unchanged.
                switch (_element.GetLabel(_slot, 0))
                {
                    case "Grave1 : On":
                        selectCount--;
                        break;
                    case "Grave2 : On":
                        selectCount++;
                        break;
                    case "Grave3 : On":
                        selectCount--;
                        break;
                    case "Grave4 : On":
                        selectCount--;
                        break;
                    case "Grave5 : On":
                        selectCount++;
                        break;
                    case "Grave6 : On":
                        selectCount++;
                        break;
                    case "Grave7 : On":
                        selectCount++;
                        break;
                    // Grave8 leaves the score unchanged in both states.
                    case "Grave8 : On":
                        break;
                    case "Grave9 : On":
                        selectCount--;
                        break;
                    case "Grave10 : On":
                        selectCount++;
                        break;
                    case "Grave11 : On":
                        selectCount--;
                        break;
                    case "Grave12 : On":
                        selectCount--;
                        break;
                    case "Grave1 : Off":
                        selectCount++;
                        break;
                    case "Grave2 : Off":
                        selectCount--;
                        break;
                    case "Grave3 : Off":
                        selectCount++;
                        break;
                    case "Grave4 : Off":
                        selectCount++;
                        break;
                    case "Grave5 : Off":
                        selectCount--;
                        break;
                    case "Grave6 : Off":
                        selectCount--;
                        break;
                    case "Grave7 : Off":
                        selectCount--;
                        break;
                    case "Grave8 : Off":
                        break;
                    case "Grave9 : Off":
                        selectCount++;
                        break;
                    case "Grave10 : Off":
                        selectCount--;
                        break;
                    case "Grave11 : Off":
                        selectCount++;
                        break;
                    case "Grave12 : Off":
                        selectCount++;
                        break;


                    default:
                        break;
                }
            }

            else if (_element.title.Contains("Date"))
            {
                // Every date changes selectCount and totSelectCount. Date1–4 and Date9–12 also
                // change birthSelectCount. Date2, Date9 and Date11 add to the score when on; all
                // the others subtract from it.
                switch (_element.GetLabel(_slot, 0))
                {
                    case "Date1 : On":
                        selectCount--;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date1 : Off":
                        selectCount++;
                        birthSelectCount--;
                        totSelectCount--;
                        break;

                    case "Date2 : On":
                        selectCount++;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date2 : Off":
                        selectCount--;
                        birthSelectCount--;
                        totSelectCount--;
                        break;

                    case "Date3 : On":
                        selectCount--;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date3 : Off":
                        selectCount++;
                        birthSelectCount--;
                        totSelectCount--;
                        break;

                    case "Date4 : On":
                        selectCount--;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date4 : Off":
                        selectCount++;
                        birthSelectCount--;
                        totSelectCount--;
                        break;

                    case "Date5 : On":
                        selectCount--;
                        totSelectCount++;
                        break;
                    case "Date5 : Off":
                        selectCount++;
                        totSelectCount--;
                        break;

                    case "Date6 : On":
                        selectCount--;
                        totSelectCount++;
                        break;
                    case "Date6 : Off":
                        selectCount++;
                        totSelectCount--;
                        break;

                    case "Date7 : On":
                        selectCount--;
                        totSelectCount++;
                        break;
                    case "Date7 : Off":
                        selectCount++;
                        totSelectCount--;
                        break;

                    case "Date8 : On":
                        selectCount--;
                        totSelectCount++;
                        break;
                    case "Date8 : Off":
                        selectCount++;
                        totSelectCount--;
                        break;

                    case "Date9 : On":
                        selectCount++;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date9 : Off":
                        selectCount--;
                        birthSelectCount--;
                        totSelectCount--;
                        break;

                    case "Date10 : On":
                        selectCount--;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date10 : Off":
                        selectCount++;
                        totSelectCount--;
                        birthSelectCount--;
                        break;

                    case "Date11 : On":
                        selectCount++;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date11 : Off":
                        selectCount--;
                        birthSelectCount--;
                        totSelectCount--;
                        break;

                    case "Date12 : On":
                        selectCount--;
                        birthSelectCount++;
                        totSelectCount++;
                        break;
                    case "Date12 : Off":
                        selectCount++;
                        birthSelectCount--;
                        totSelectCount--;
                        break;

                    case "Date13 : On":
                        selectCount--;
                        totSelectCount++;
                        break;
                    case "Date13 : Off":
                        selectCount++;
                        totSelectCount--;
                        break;

                    case "Date14 : On":
                        selectCount--;
                        totSelectCount++;
                        break;
                    case "Date14 : Off":
                        selectCount++;
                        totSelectCount--;
                        break;

                    case "Date15 : On":
                        selectCount--;
                        totSelectCount++;
                        break;
                    case "Date15 : Off":
                        selectCount++;
                        totSelectCount--;
                        break;
                    default:
                        break;
                }              
            }

            else if (_element.title.Contains("Digit"))
            {
                // Digit1/2, Digit4/5 and Digit7/8 swap their pairs by language through
                // LanguageCorrectDate. For example, Digit1 gives "11" in English or Italian and
                // "13" otherwise. Digit3, Digit6 and Digit9 always give the same pair.
                string digit = "";

                switch (_element.GetLabel(_slot, 0))
                {
                    case "Digit1":
                        digit = LanguageCorrectDate("11", "13");
                        break;
                    case "Digit2":
                        digit = LanguageCorrectDate("13", "11");
                        break;
                    case "Digit3":
                        digit = "99";
                        break;
                    case "Digit4":
                        digit = LanguageCorrectDate("04", "22");
                        break;
                    case "Digit5":
                        digit = LanguageCorrectDate("22", "04");
                        break;
                    case "Digit6":
                        digit = "33";
                        break;
                    case "Digit7":
                        digit = LanguageCorrectDate("06", "08");
                        break;
                    case "Digit8":
                        digit = LanguageCorrectDate("08", "06");
                        break;
                    case "Digit9":
                        digit = "61";
                        break;
                    default:
                        break;
                }

                // Compared pair by pair, so digits joined across two pairs are no duplicate.
                if (Enumerable.Range(0, txtDigitSequence.text.Length / 2).Any(i => txtDigitSequence.text.Substring(i * 2, 2) == digit))
                {
                    // Player reclicked a duplicate digit
                    doubleDigits = true;
                }

                // Added after the duplicate check, so the new pair is compared only with the pairs
                // entered before it.
                txtDigitSequence.text += digit;

                // Every digit click counts as a point. That is why Confirm's first test does not
                // use selectCount at stage 2.
                selectCount++;
                totSelectCount++;
            }

            else
            {
                switch (_element.title)
                {
                    case "Confirm":

                        // Stages 0 and 1 pass on the score. Stage 2 passes only on the exact
                        // sequence. Incrementing the counter goes through the puzzlesSolved setter
                        // and starts the next stage.
                        if ((selectCount == targetCount && puzzlesSolved != 2) || txtDigitSequence.text == "611122")
                        {
                            puzzlesSolved++;
                            selectCount = 0;
                            solvedPuzzlePartAL.Call("Call");
                        }
                        else if (totSelectCount == targetCount)
                        {
                            if (birthSelectCount == targetCount)
                            {
                                birthCountHintAL.Call("Call");
                            }
                            else if (txtDigitSequence.text == "611304")
                            {
                                correctYearHintAL.Call("Call");
                            }
                            else if (doubleDigits == true)
                            {
                                doubleDigitHintAL.Call("Call");
                            }
                            else
                                solvedPuzzlePartAL.Call("Call");
                        }
                        else if (puzzlesSolved == 2)
                        {
                            if (totSelectCount > targetCount)
                            {
                                compVariables.GetVariable(4).BooleanValue = true;
                            }
                            digitAmountHintAL.Call("Call");
                        }
                        else if (selectCount == 0)
                            noSelectionHintAL.Call("Call");
                        else
                        {
                            solvedPuzzlePartAL.Call("Call");
                        }

                        break;

                    case "Clear":
                        // Clears digit sequence box
                        if (puzzlesSolved == 2)
                        {
                            // Also empties the text at stage 2. ClearSelection already does this
                            // for every stage below 3.
                            txtDigitSequence.text = "";
                        }
                        ClearSelection();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// English and Italian get the first pair. Every other language, German included, gets the
    /// second.
    /// </summary>
    private string LanguageCorrectDate(string left, string right)
    {
        string language = AC.Options.GetLanguageName();

        if (language == "English" || language == "Italian")
            return left;

        else
            return right;
    }
}
