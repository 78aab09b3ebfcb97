/*
 * Each frame, turns off gamepad free scrolling on the required CustomScrollRect while the Modal
 * element of the ImageAnalysis menu is visible, and turns it back on otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CustomScrollRect))]
public class DisableControllerScrolling : MonoBehaviour
{
    private AC.MenuElement modalElement;
    private CustomScrollRect scrollRect;

    private void OnEnable()
    {
        scrollRect = GetComponent<CustomScrollRect>();
        modalElement = AC.PlayerMenus.GetElementWithName("ImageAnalysis", "Modal");
    }

    private void Update()
    {
        scrollRect.GamepadFreeScrolling = !modalElement.IsVisible;
    }
}
