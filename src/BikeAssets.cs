/*
 * Three sprites for each bike button: unlocked, locked and selected.
 */
using UnityEngine;

public class BikeAssets : MonoBehaviour
{
	public Sprite Unlocked;
	public Sprite Locked;
	public Sprite Selected;
}
