/*
 * Groups aim UI references; the deadzone radius is the marker's local y position.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimComponents : MonoBehaviour
{
	public GameObject AimParent;

	public Text Text;
	public ArrowRotation ArrowRotation;

	public Transform DeadzonePoint;

	public float DeadzoneRadius => DeadzonePoint.localPosition.y;
}
