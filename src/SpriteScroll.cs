using UnityEngine;

public class SpriteScroll : MonoBehaviour
{
    #region My Code

    // Inspector Variables
    public float spriteSpeed;
   #endregion My Code

    // Our SpriteRenderer component
    SpriteRenderer spriteR;
    // The sprite itself
    Sprite sprite;
    // Our "threshold" (it's the width of our repeating sprite)
    float threshold;
    // The original x position of the sprite
    float spritePos; 

    private void Awake()
    {
        spriteR = GetComponent<SpriteRenderer>();
        sprite = spriteR.sprite;
        spritePos = gameObject.GetComponent<Transform>().localPosition.x;
        // Negative tile width in world units, less 4 pixels. For example, a 1028-pixel texture at
        // 100 pixels per unit gives -10.24.
        threshold = -(sprite.texture.width - 4) / sprite.pixelsPerUnit;
    }
    void Update()
    {
        transform.Translate(spriteSpeed * Time.deltaTime, 0, 0);
        spritePos = gameObject.GetComponent<Transform>().localPosition.x;

        // Only a leftward speed brings local x down to zero.
        if (spritePos <= 0)
        {
            // Subtracting the negative threshold moves the sprite right by one tile width to keep
            // the loop going.
            transform.Translate(-threshold, 0, 0);
        }
    }
}
