/*
 * Keeps a button's child Text at its starting color while the button is interactable, and at
 * DisabledColor otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextDisable : MonoBehaviour
{
	public Color DisabledColor;
	private Button button;
	private Text text;
	private Color initialColor;
	/// <summary>
	/// Holds the interactability last applied to the text. Each frame compares it with the button
	/// so the color is set only when that state changes.
	/// </summary>
	private bool hasSetNormalColor;

	private void Start()
	{
		this.button = this.GetComponent<Button>();
		this.text = this.GetComponentInChildren<Text>();
		this.initialColor = this.text.color;
		this.SetTextColor();
	}

	private void Update()
	{
		if (this.hasSetNormalColor != this.button.IsInteractable())
		{
			this.SetTextColor();
		}
	}

	private void SetTextColor()
	{
		this.text.color = this.button.IsInteractable() ? this.initialColor : this.DisabledColor;
		this.hasSetNormalColor = this.button.IsInteractable();
	}
}
