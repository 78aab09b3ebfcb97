/*
 * Plays the credits parsed from a CSV asset one section at a time. Run starts a coroutine that
 * builds the section's UI, fades it in while it rises, holds it for four seconds, then fades it
 * out and removes it. Each title and name also becomes a MenuLabel in the "Credits" menu, with a
 * translation ID. sectionIndex is the shared state: a finished coroutine, a click or Skip each
 * advance it, and the sequence ends once it passes the last section.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class CreditsPresenter : WaitableScript, IMenuDynamicText, ITranslatable
{
    public TextAsset CSVFile;
    public GameObject CreditPrefab;
    public GameObject NamePrefab;
    public Transform ParentPanel;
    public int[] TranslationIDs = new int[0];


    /// <summary>
    /// Parses the CSV on first access only; if the stored translation IDs don't match the count of
    /// translatable strings, they are all reset to -1.
    /// </summary>
    ParsedCredits ParsedCredits {
        get {
            if (parsedCredits == null) {
                parsedCredits = new CreditsParser().Parse(CSVFile);
                if (TranslationIDs.Length != parsedCredits.TranslatableStrings.Count) {
                    TranslationIDs = CreateNewEmptyTranslationArray();
                }
            }
            return parsedCredits;
        }
    }
    
    private int[] CreateNewEmptyTranslationArray() {
        // parsedCredits is already set when this runs, so the getter returns it without parsing
        // again.
        return Enumerable.Repeat(-1, ParsedCredits.TranslatableStrings.Count).ToArray();
    }
    
    

    ParsedCredits parsedCredits;

    Menu creditsMenu;
    Coroutine creditsRoutine;

    CanvasGroup parentCanvasGroup;

    List<GameObject> uiCredits = new List<GameObject>();
    List<MenuLabel> creditLabels = new List<MenuLabel>();

    int sectionIndex;

    /// <summary>
    /// A single click or a right click cuts the current section short.
    /// </summary>
    static bool HasClicked => KickStarter.playerInput.GetMouseState() == MouseState.SingleClick || KickStarter.playerInput.GetMouseState() == MouseState.RightClick;

    public void Start() {
        RunRepeatedly = true;

        creditsMenu = PlayerMenus.GetMenuWithName("Credits");
        parentCanvasGroup = ParentPanel.GetComponent<CanvasGroup>();
        // The panel stays invisible until the first fade-in.
        parentCanvasGroup.alpha = 0;
    }

    public void OnDisable() {
        // Cancelling increments sectionIndex, so it is reset afterwards to restart from the first
        // section on the next enable.
        CancelSection();
        sectionIndex = 0;
    }
    


    public override void Run()
    {
        // Only one section coroutine runs at a time, and no new one starts once all sections are
        // done.
        if (creditsRoutine == null && !IsFinished()) {
            creditsRoutine = StartCoroutine(ShowNextCreditsSection());
        }

        if (HasClicked) {
            CancelSection();
        }
    }

    IEnumerator ShowNextCreditsSection() {
        GenerateSection();
        
        float fadeEnd = Time.time + 2.5f;
        while (Time.time < fadeEnd) {
            // Progress runs from 0 to 1 over 2.5 s; one second in, 1 - 1.5/2.5 gives 0.4.
            var elapsed = 1-Mathf.Clamp01((fadeEnd - Time.time) / 2.5f);
            FadeIn(elapsed);
            yield return null;
        }
        // The loop can exit before progress reaches exactly 1, so the end state is set explicitly.
        FadeIn(1);
        
        yield return new WaitForSeconds(4);
        
        fadeEnd = Time.time + 2.5f;
        while (Time.time < fadeEnd) {
            var elapsed = 1-Mathf.Clamp01((fadeEnd - Time.time) / 2.5f);
            FadeOut(elapsed);
            yield return null;
        }
        FadeOut(1);
        
        RemoveSection();

        creditsRoutine = null;
        sectionIndex++;
    }

    void FadeIn(float elapsed) {
        parentCanvasGroup.alpha = elapsed;
        // The panel rises from y = -4 to 0 as it fades in, then from 0 to 4 as it fades out.
        ParentPanel.localPosition = new Vector3(0, -4+elapsed*4, 0);
    }
    
    void FadeOut(float elapsed) {
        parentCanvasGroup.alpha = 1-elapsed;
        ParentPanel.localPosition = new Vector3(0, elapsed*4, 0);
    }

    public void GenerateSection() {
        // Each credit gets a title object under the panel and one name object per name under that
        // title, so destroying the title object also removes its names.
        foreach (var credit in ParsedCredits.Sections[sectionIndex].credits) {
            var creditObject = Instantiate(CreditPrefab, ParentPanel);
            Text titleText = creditObject.GetComponentInChildren<Text>();
            AddLabel(titleText, credit.Title);
            uiCredits.Add(creditObject);
            foreach (var name in credit.Names) {
                Text nameText = Instantiate(NamePrefab, creditObject.transform).GetComponentInChildren<Text>();
                AddLabel(nameText, name);
            }
        }
    }
    
    public void RemoveSection() {
        foreach (MenuLabel label in creditLabels) {
            creditsMenu.elements.Remove(label);
        }
        creditLabels.Clear();

        while (uiCredits.Count > 0) {
            Destroy(uiCredits[0]);
            uiCredits.RemoveAt(0);
        }
    }

    void CancelSection() {
        // Cancel
        if (creditsRoutine != null) {
            StopCoroutine(creditsRoutine);
        }
        creditsRoutine = null;
        
        RemoveSection();
        // Advancing here means a clicked or skipped section is not shown again.
        sectionIndex++;
    }

    void AddLabel(Text uiText, string label) {
        MenuLabel menuLabel = CreateMenuLabel(uiText, label);
        
        creditLabels.Add(menuLabel);
        creditsMenu.elements.Add(menuLabel);
    }

    MenuLabel CreateMenuLabel(Text uiText, string label) {
        uiText.text = label;
        MenuLabel menuLabel = ScriptableObject.CreateInstance<MenuLabel>();
        menuLabel.Declare();
        menuLabel.label = label;
        // The label's position among the translatable strings selects its ID; repeated strings all
        // get the ID of the first occurrence.
        menuLabel.lineID = TranslationIDs[ParsedCredits.TranslatableStrings.IndexOf(label)];
        menuLabel.uiText = uiText;
        return menuLabel;
    }

    public override void Skip()
    {
        // Skip does nothing between sections, when no coroutine is running.
        if (creditsRoutine != null)
        {
            CancelSection();
        }
    }

    public override bool IsFinished()
    {
        return sectionIndex >= ParsedCredits.SectionsCount;
    }

    public string GetTranslatableString(int index)
    {
        return ParsedCredits.TranslatableStrings[index];
    }

    public int GetTranslationID(int index)
    {
        // Indexes past the stored IDs return -1 and log a request to gather again.
        if (index >= TranslationIDs.Length) {
            Debug.Log($"Missing translation ID {index} for credits! Make sure you've gathered after updating credits.");
            return -1;
        }
        return TranslationIDs[index];
    }
}
