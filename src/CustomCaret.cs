/*
 * Draws a custom caret just after the end of the InputField's text and blinks it, but only while
 * the field is focused, selected or showing the virtual keyboard.
 */
using System;
using AC;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public class CustomCaret : MonoBehaviour
{
    [Range(0, 4)]
    [SerializeField]
    public float CaretBlinkRate = .85f;

    private RectTransform CaretRectTransform;
    private Text Text;
    private CustomInputField InputField;
    
    public GameObject Caret;
    public float Width;
    public float Height;

    public float OffsetX;

    void Start()
    {
        InputField = GetComponent<CustomInputField>();

        CaretRectTransform = Caret.GetComponent<RectTransform>();
        Text = InputField.GetComponentInChildren<Text>();
        
        CaretRectTransform.sizeDelta = new Vector2(Width, Height);
    }

    private float _blinkStartTime = 0;
    private bool _refocus = false;
    void Update()
    {
        // When none of those hold, the caret is hidden and _refocus records that the blink cycle
        // should restart on the next focus.
        if (!InputField.isFocused && gameObject != KickStarter.playerMenus.EventSystem.currentSelectedGameObject && !InputField.IsShowingVirtualKeyboard)
        {
            if (Caret.activeSelf)
            {
                _refocus = true;
                Caret.SetActive(false);
            }

            return;
        }

        if (_refocus)
        {
            _blinkStartTime = Time.unscaledTime;
            _refocus = false;
        }
        
        InputField.MoveTextEnd(true);
        // Selecting the text end and then using the text's preferred width plus OffsetX places the
        // caret right after the last character.
        CaretRectTransform.anchoredPosition = new Vector2(Text.preferredWidth + OffsetX, 0f);

        if (CaretBlinkRate > 0)
        {
            // With the default rate of 0.85 the period is about 1.18 s, so the caret is on for the
            // first 0.59 s of each cycle after _blinkStartTime and off for the next 0.59 s. A rate
            // of 0 leaves the caret's active state unchanged.
            var period = 1f / CaretBlinkRate;
            var on = (Time.unscaledTime - _blinkStartTime) % period < (period / 2f);
            if (Caret.activeSelf != on)
            {
                Caret.SetActive(on);
            }
        }
    }
}
