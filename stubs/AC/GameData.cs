// Plain stand-in for the toolkit's manager assets, which the engine would deserialize: it loads data/*.json into KickStarter's managers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace AC
{
	// Each JSON object's properties set the public fields of the same name; "type" names a menu element's class.
	public static class GameData
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

		public static void Load()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "data");
			JsonElement Read(string file) => JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, file))).RootElement;

			List<Menu> menus = KickStarter.menuManager.menus;
			menus.Clear();
			foreach (JsonElement json in Read("Menus.json").EnumerateArray())
			{
				Menu menu = Fill(ScriptableObject.CreateInstance<Menu>(), json);
				foreach (JsonElement elementJson in json.GetProperty("elements").EnumerateArray())
				{
					Type type = typeof(Menu).Assembly.GetType("AC." + elementJson.GetProperty("type").GetString());
					MenuElement element = (MenuElement)ScriptableObject.CreateInstance(type);
					element.Declare();
					Fill(element, elementJson);
					FieldInfo label = type.GetField("label");
					if (label != null && string.IsNullOrEmpty((string)label.GetValue(element)))
					{
						label.SetValue(element, element.title);
					}
					element.parentMenu = menu;
					menu.elements.Add(element);
				}
				menus.Add(menu);
				if (menu.onAtStart)
				{
					menu.TurnOn(false);
				}
			}

			KickStarter.variablesManager.vars = List<GVar>(Read("Variables.json"));
			KickStarter.inventoryManager.items = List<InvItem>(Read("Inventory.json"));
			KickStarter.settingsManager.sceneAttributes = List<InvVar>(Read("Settings.json").GetProperty("sceneAttributes"));

			JsonElement speech = Read("Speech.json");
			SpeechManager speechManager = KickStarter.speechManager;
			speechManager.languages = speech.GetProperty("languages").Deserialize<List<string>>();
			speechManager.lines = List<SpeechLine>(speech.GetProperty("lines"));
			while (speechManager.languageFonts.Count < speechManager.languages.Count)
			{
				speechManager.languageFonts.Add(null);
			}
		}

		static List<T> List<T>(JsonElement array) where T : new()
		{
			List<T> list = new List<T>();
			foreach (JsonElement json in array.EnumerateArray())
			{
				list.Add(Fill(new T(), json));
			}
			return list;
		}

		static T Fill<T>(T target, JsonElement json)
		{
			foreach (JsonProperty property in json.EnumerateObject())
			{
				// GetField with no binding flags finds only public fields, so private fields
				// marked SerializeField keep their defaults. Unity's serialiser would fill those
				// fields too.
				FieldInfo field = target.GetType().GetField(property.Name);
				if (field != null && property.Name != "elements")
				{
					field.SetValue(target, property.Value.Deserialize(field.FieldType, options));
				}
			}
			return target;
		}
	}
}
