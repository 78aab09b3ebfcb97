/*
 * ReplaceNoteSetup stashes and clears the "NewText" variable, then restores it. WriteNote is a
 * repeated waitable script that animates a notebook entry changing text. On the first Run or Skip
 * it measures the current and new translated text widths; each Run then resizes the entry's parent
 * mask between those widths. Finishing applies the new label and restores the mask's original
 * width. Reset re-arms it, and disabling or loading a save resets the mask width.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class ReplaceNoteSetup : MonoBehaviour
{
	public Variables Variables;

	/// <summary>
	/// Holds the NewText value between SetupRemove and SetupAdd, only in memory.
	/// </summary>
	private string storedAdd;
	
	public void SetupRemove()
	{
		var newText = Variables.GetVariable("NewText");
		storedAdd = newText.TextValue;
		newText.TextValue = string.Empty;
	}

	public void SetupAdd()
	{
		var newText = Variables.GetVariable("NewText");
		newText.TextValue = storedAdd;
	}
}

public class WriteNote : WaitableScript
{
	public Variables Variables;
	
	/// <summary>
	/// Seconds per pixel of width change, e.g. a 120 px change takes 3 s.
	/// </summary>
	private const float timePerPixel = 0.025f;
		
	private bool started = false;
	private MenuButton addedNote;
	private float showEndTime;
	
	private string endText;
	private string translatedEndText;
	private int endTextID;
	private float startWidth;
	private float endWidth;
	private RectTransform maskTransform;
	private float initialMaskWidth;
	
	/// <summary>
	/// Absolute difference, so growing and shrinking by the same amount take equal time.
	/// </summary>
	private float TotalTime
	{
		get
		{
			return Mathf.Abs(endWidth - startWidth) * timePerPixel;
		}
	}

	private float Elapsed
	{
		get
		{
			// Runs from 0 to 1 as time approaches showEndTime. When both widths are equal,
			// TotalTime is zero and there is nothing to animate, so it is 1 at once.
			return TotalTime > 0 ? Mathf.Clamp01(1 - (showEndTime - Time.time) / TotalTime) : 1;
		}
	}
	
	public WriteNote()
	{
		RunRepeatedly = true;
	}
	
	public void OnEnable()
	{
		EventManager.OnBeforeLoading += OnLoading;
	}

	public void OnDisable()
	{
		ResetNoteWidth();
		EventManager.OnBeforeLoading -= OnLoading;
	}
	
	public override void Run()
	{
		// Lazily initialises on the first call after Reset. Example: widths 100 to 160 take 1.5 s,
		// and at 0.75 s the width is 130.
		if (!started) SetVariables();
		SetWidth(Mathf.Lerp(startWidth, endWidth, Elapsed));
		if (IsFinished())
			FinishAnimation();
	}

	public override void Skip()
	{
		if (!started) SetVariables();
		FinishAnimation();
	}

	public override bool IsFinished()
	{
		return Elapsed >= 1;
	}
	
	public override void Reset()
	{
		started = false;
	}

	private void SetVariables()
	{
		addedNote = Notebook.GetInstance().ChangedNote;
		addedNote.IsVisible = true;

		// The mask is the text's parent; its original width is kept so FinishAnimation and
		// ResetNoteWidth can restore it.
		maskTransform = addedNote.uiText.transform.parent.GetComponent<RectTransform>();
		initialMaskWidth = maskTransform.sizeDelta.x;
		
		var currentText = KickStarter.runtimeLanguages.GetTranslation(addedNote.label);
		startWidth = GetTextWidth(currentText);

		endText = Variables.GetVariable("NewText").TextValue;
		translatedEndText = KickStarter.runtimeLanguages.GetTranslation(endText);
		endTextID = Variables.GetVariable("NewTextID").IntegerValue;
		endWidth = GetTextWidth(translatedEndText);

		// Longer text is switched in at the start so the widening mask reveals it; shorter text
		// keeps the old label until FinishAnimation, so it is cut back as the mask narrows.
		if (endWidth > startWidth) SetLabelEnd();
		
		// Show the passage of time
		showEndTime = Time.time + TotalTime;

		started = true;
	}

	void SetLabelEnd()
	{
		addedNote.label = endText;
		addedNote.lineID = endTextID;
	}

	void SetWidth(float width)
	{
		maskTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
	}

	void FinishAnimation()
	{
		SetLabelEnd();
		// The translated text is written directly as well as through the label and line ID, then
		// the menu is recalculated.
		addedNote.uiText.text = translatedEndText;
		addedNote.ParentMenu.Recalculate();
		SetWidth(initialMaskWidth);
	}

	private float GetTextWidth(string text)
	{
		// Measured with this Text component's font settings at its current rect size, so start and
		// end widths are comparable.
		UnityEngine.UI.Text uiText = addedNote.uiText;
		var settings = uiText.GetGenerationSettings(uiText.rectTransform.rect.size);
		return new TextGenerator().GetPreferredWidth(text, settings);
	}

	void OnLoading(SaveFile savefile)
	{
		ResetNoteWidth();
	}

	void ResetNoteWidth()
	{
		// Only after SetVariables has run, since maskTransform and initialMaskWidth are unset
		// before it.
		if (started) SetWidth(initialMaskWidth);
	}
}
