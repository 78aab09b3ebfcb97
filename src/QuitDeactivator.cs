using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no members or behaviour.
/// </summary>
public class QuitDeactivator : MonoBehaviour
{
}
