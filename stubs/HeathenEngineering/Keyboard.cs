// Plain stand-in for the HeathenEngineering UIX library: on-screen keyboard and its output manager.
using UnityEngine;
using UnityEngine.UI;

namespace HeathenEngineering.UIX
{
	public class Keyboard : MonoBehaviour
	{
		public Button CloseButton;
		public GameObject FocusKey;
	}

	public class KeyboardOutputManager : MonoBehaviour
	{
		public InputField inputTarget;

		public void SetInputTarget(InputField target) { inputTarget = target; }
	}
}

// Named by src usings; nothing in it is used.
namespace HeathenEngineering.Core.UIX.Extensions
{
	static class Placeholder { }
}
