/*
 * Starts the required SpriteAnim at a random frame from 0 to 49.
 */
using PowerTools;
using UnityEngine;

[RequireComponent(typeof(SpriteAnim))]
public class RandomAnimStartFrame : MonoBehaviour
{
    private SpriteAnim spriteAnim;

    void Start()
    {
        spriteAnim = GetComponent<SpriteAnim>();
        int frame = Random.Range(0, 50);
        spriteAnim.SetFrame(frame);
    }
}
