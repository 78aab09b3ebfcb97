using System.Collections;
using UnityEngine;

/// <summary>
/// Lazily created host that lets static code start coroutines.
/// </summary>
public class StaticCoroutine : MonoBehaviour
{
	private static StaticCoroutine m_instance; // instance

	//**************************************
	// Stop all Coroutines on quit/destroy
	//**************************************
	private void OnDestroy()
	{
		// Stops the coroutines of the shared instance, not necessarily this one.
		if (m_instance)
		{
			m_instance.StopAllCoroutines();
		}
	}

	private void OnApplicationQuit()
	{
		if (m_instance)
		{
			m_instance.StopAllCoroutines();
		}
	}

	//*******************************
	// Builds our Static Instance
	//*******************************
	private static StaticCoroutine Build()
	{
		// Reuses the cached instance, then one found in the scene, and only then creates a new
		// object.
		if (m_instance != null)
			return m_instance;

		// uses FindObjectOfType
		m_instance = (StaticCoroutine)FindObjectOfType(typeof(StaticCoroutine));
		if (m_instance != null)
			return m_instance;

		// if first time geting gets here will need to create a new Instance 
		GameObject host = new GameObject("StaticCoroutine");
		host.AddComponent<StaticCoroutine>();
		m_instance = host.GetComponent<StaticCoroutine>();
		if (m_instance != null)
			return m_instance;

		// forcebuild failed
		Debug.LogError("Build did not generate a replacement instance. Method Failed!");
		return null; // we should never get to this code if build error
	}

	//*******************************
	// Public Methods
	//*******************************
	public static void Start(string methodName)
	{
		// Name-based starts need a coroutine method of that name on StaticCoroutine itself.
		Build().StartCoroutine(methodName);
	}

	public static void Start(string methodName, object value)
	{
		Build().StartCoroutine(methodName, value);
	}

	public static void Start(IEnumerator routine)
	{
		Build().StartCoroutine(routine);
	}
}
