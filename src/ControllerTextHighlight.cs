/*
 * Shows a highlight object while this UI element is selected by the event system, and hides it on
 * deselect or disable; subclasses supply UpdateHighlight, which runs just before each show.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class ControllerTextHighlight : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public Transform Highlight;
    
    protected Text Text;

    public abstract void UpdateHighlight();

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
        Hide();
    }

    /// <summary>
    /// Text is searched for among Highlight's children, so Highlight must be assigned before Start
    /// runs.
    /// </summary>
    public virtual void Start()
    {
        Text = Highlight.GetComponentInChildren<Text>();
    }
    
    public void OnSelect(BaseEventData eventData)
    {
        UpdateHighlight();
        Show();
    }

    public void OnDeselect(BaseEventData eventData)
    {
        Hide();
    }
    
    /// <summary>
    /// Under any input method other than keyboard or controller, selecting leaves the highlight
    /// hidden.
    /// </summary>
    protected virtual void Show()
    {
        if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController)
        {
            Highlight.gameObject.SetActive(true);
        }
    }

    protected void Hide()
    {
        Highlight.gameObject.SetActive(false);
    }
}
