/*
 * Hides the toggle's target graphic while it is on and shows it while off, setting the state on
 * enable because the listener only fires on later changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class SpriteSwapToggle : MonoBehaviour
{
	Toggle toggle;

	public void Awake()
	{
		toggle = GetComponent<Toggle>();
	}

	void OnEnable()
	{
		toggle.onValueChanged.AddListener(OnTargetToggleValueChanged);
		toggle.targetGraphic.enabled = !toggle.isOn;
	}

	void OnDisable()
	{
		toggle.onValueChanged.RemoveListener(OnTargetToggleValueChanged);
	}

	private void OnTargetToggleValueChanged(bool on)
	{
		toggle.targetGraphic.enabled = !on;
	}
}
