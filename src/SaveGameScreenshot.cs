/*
 * Shows a save screenshot and resizes its border to fit inside MaxSize without changing the
 * image's aspect ratio. SetScreenshot only marks the size as stale, and the next OnGUI call does
 * the resize.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveGameScreenshot : MonoBehaviour
{
    public LayoutGroup Border;
    public RawImage Image;
    public Vector2Int MaxSize;

    private bool needsSizeUpdate;
    private RectTransform borderTransform;

    void Start()
    {
        borderTransform = Border.GetComponent<RectTransform>();
    }

    public void SetScreenshot(Texture2D texture)
    {
        Image.texture = texture;
        // A null texture makes the image fully transparent and leaves the border size as it was.
        Image.color = texture != null ? Color.white : new Color(0,0,0,0);
        needsSizeUpdate = true;
    }

    private void OnGUI()
    {
        if (needsSizeUpdate)
        {
            UpdateScreenshotSize();
            needsSizeUpdate = false;
        }
    }

    private void UpdateScreenshotSize()
    {
        if (Image.texture == null)
            return;
        // Width-over-height ratios of the texture and of the box it must fit.
        var imageDim = (float)Image.texture.width / Image.texture.height;
        var maxDim = (float)MaxSize.x / MaxSize.y;
        // A wider image is limited by width, otherwise by height. With MaxSize 400x300, a
        // 1920x1080 image gives 400x225 and a square image gives 300x300.
        if (imageDim > maxDim)
        {
            borderTransform.sizeDelta = new Vector2(MaxSize.x, MaxSize.x * (1 / imageDim));
        }
        else
        {
            borderTransform.sizeDelta = new Vector2(MaxSize.y * imageDim, MaxSize.y);
        }
    }
}
