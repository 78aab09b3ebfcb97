/*
 * Each frame, while the AC event system has this object selected, shows the text outline and tints
 * the image with a fixed highlight colour; otherwise it restores the colour captured in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DesktopProgram : MonoBehaviour
{
    public Image Image;
    public OutlineThick TextOutline;

    private bool isSelected;

    private Color initialColor;

    private void Start()
    {
        initialColor = Image.color;
    }

    void Update()
    {
        isSelected = AC.KickStarter.playerMenus.IsEventSystemSelectingObject(gameObject);

        TextOutline.enabled = isSelected;

        Image.color = isSelected ? Extensions.CreateColor(0xFFDC7E) : initialColor;
    }
}
