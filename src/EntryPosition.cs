/*
 * Gives a fixed spot: the marker's position, or else where this object stood at Awake.
 */
using UnityEngine;

public class EntryPosition : MonoBehaviour
{
    public Transform PositionMarker;

    private Vector3 backupPosition;

    private void Awake()
    {
        backupPosition = transform.position;
    }

    public Vector2 Position => (PositionMarker != null ? PositionMarker.position : backupPosition).ToVector2();
}
