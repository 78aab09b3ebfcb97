/*
 * Asset holding the erase clip and the key press clips used by InputSfx. A press clip is picked at
 * random; Range excludes its upper bound, so every index is valid, and Press must hold at least
 * one clip.
 */
using AC;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "KeyboardInputSounds", menuName = "Telvora/Keyboard Input Sounds")]
public class KeyboardInputSounds : ScriptableObject
{
	public AudioClip Erase;
	public AudioClip[] Press;

	public AudioClip GetRandomPress()
	{
		return Press[UnityEngine.Random.Range(0, Press.Length)];
	}
}
