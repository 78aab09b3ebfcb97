// Plain stand-in for the Adventure Creator toolkit: ConstantID, Remember, RememberData, RememberVariables, Serializer, AssetLoader.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace AC
{
	public class ConstantID : MonoBehaviour
	{
		public int constantID;
	}

	// A component whose SaveData string goes into save files and comes back through LoadData.
	public abstract class Remember : ConstantID
	{
		public bool savePrevented;
		protected bool stayRegistered;

		public bool SavePrevented
		{
			get { return savePrevented; }
			set { savePrevented = value; }
		}

		// Components that set stayRegistered are still saved and loaded while their object is inactive.
		protected void OnEnable ()
		{
			if (stayRegistered) KickStarter.stateHandler.Register (this);
		}

		protected bool GameIsPlaying ()
		{
			return true;
		}

		public virtual string SaveData ()
		{
			return "";
		}

		public virtual void LoadData (string stringData) {}

		public virtual void LoadData (string stringData, bool restoringSaveFile)
		{
			LoadData (stringData);
		}
	}

	[System.Serializable]
	public class RememberData
	{
		public int objectID;
		public bool savePrevented;
	}

	[System.Serializable]
	public class VariablesData : RememberData
	{
		public List<int> vals = new List<int> ();
		public List<float> floatVals = new List<float> ();
		public List<string> textVals = new List<string> ();
	}

	// Saves the values of the Variables component on the same object.
	public class RememberVariables : Remember
	{
		public bool LoadedData { get; private set; }

		public override string SaveData ()
		{
			VariablesData data = new VariablesData { objectID = constantID, savePrevented = savePrevented };
			foreach (GVar var in GetComponent<Variables> ().vars)
			{
				data.vals.Add (var.val);
				data.floatVals.Add (var.floatVal);
				data.textVals.Add (var.textVal);
			}
			return Serializer.SaveScriptData<VariablesData> (data);
		}

		public override void LoadData (string stringData)
		{
			VariablesData data = Serializer.LoadScriptData<VariablesData> (stringData);
			if (data == null || data.savePrevented) return;
			List<GVar> vars = GetComponent<Variables> ().vars;
			for (int i = 0; i < vars.Count && i < data.vals.Count; i++)
			{
				vars[i].SetValue (data.vals[i]);
				vars[i].SetFloatValue (data.floatVals[i]);
				vars[i].SetStringValue (data.textVals[i]);
			}
			LoadedData = true;
		}
	}

	public static class Serializer
	{
		// As the engine's JsonUtility, data classes are filled without calling a constructor.
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { info =>
		{
			if (info.Kind == JsonTypeInfoKind.Object && info.CreateObject == null) info.CreateObject = () => RuntimeHelpers.GetUninitializedObject (info.Type);
		} } } };

		public static string SaveScriptData<T> (T data) where T : RememberData
		{
			return JsonSerializer.Serialize (data, options);
		}

		public static T LoadScriptData<T> (string stringData) where T : RememberData
		{
			if (string.IsNullOrEmpty (stringData)) return null;
			try
			{
				return JsonSerializer.Deserialize<T> (stringData, options);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		// The component T on the object whose ConstantID (or Remember) has the given ID.
		public static T returnComponent<T> (int constantID) where T : Component
		{
			if (constantID == 0) return null;
			foreach (ConstantID id in Object.FindObjectsOfType<ConstantID> ())
			{
				if (id.constantID == constantID)
				{
					T component = id.GetComponent<T> ();
					if (component != null) return component;
				}
			}
			return null;
		}
	}

	// Assets by name: nothing is drawn, so a named placeholder stands for each.
	public static class AssetLoader
	{
		public static Sprite RetrieveSprites (string name)
		{
			Sprite sprite = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), Vector2.zero);
			sprite.name = name;
			return sprite;
		}

		public static Texture2D RetrieveTextures (string name)
		{
			return new Texture2D (1, 1) { name = name };
		}
	}
}
