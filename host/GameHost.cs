// The start: does Unity's part for the game (project settings, scenes, the first scene's Core, the frames) and
// turns typed commands into input and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class GameHost
	{
		public const int FramesPerSecond = 60;
		public const float PressSeconds = 0.25f;

		// Project settings that the scripts rely on.
		private static void Setup()
		{
			string[] layers = new string[32];
			foreach (SmartTagsAndLayers.Layer layer in SmartTagsAndLayers.Layers.List)
			{
				layers[Array.IndexOf(layers, null)] = layer.Name;
			}
			Engine.LayerNames = layers;
			Engine.Version = "0.8.5";
			Engine.Identifier = "com.example.planetsnake";
			QualitySettings.names = new[] { "Low", "High", "Ultra" };
			Engine.SetExecutionOrder(typeof(Lean.Touch.LeanTouch), -100);
			Engine.SetExecutionOrder(typeof(Cores.Settings.Manager), -50);

			foreach (MenuBuilders.Data data in MenuBuilders.Type.List)
			{
				MenuBuilders.Data menu = data;
				Engine.RegisterScene(menu.Scene, delegate
				{
					GameObject prefab = Resources.Load<GameObject>("Menus/" + menu.Name);
					if (prefab == null)
					{
						prefab = Engine.LoadPrefabJson("{\"$type\":\"GameObject\",\"name\":\"" + menu.Name + "\",\"components\":[{\"$type\":\"Animator\"},{\"$type\":\"" + menu.Type.FullName + "\"}]}");
					}
					UnityEngine.Object.Instantiate(prefab).name = menu.Name;
				});
			}
		}

		// Unity's first scene holds the Core; the leaderboard server stand-in takes the place of the code's own address.
		public static Cores.Core Start()
		{
			Setup();
			Cores.Socials.Data.url = Stubs.LeaderboardServer.LeaderboardServer.Start(Cores.Socials.Data.presalt, Cores.Socials.Data.postsalt);
			return Cores.Core.Instance;
		}

		public static void Frames(float _seconds)
		{
			int frames = Mathf.RoundToInt(_seconds * FramesPerSecond);
			for (int i = 0; i < frames && !Engine.QuitRequested; i++)
			{
				Engine.Frame();
			}
		}

		public static MenuBuilders.MenuAbstract Menu(string _name)
		{
			MenuBuilders.Data data = MenuBuilders.Type.List.FirstOrDefault(d => d.Name == _name);
			if (data == null)
			{
				return null;
			}
			return UnityEngine.Object.FindObjectsOfType(data.Type).FirstOrDefault() as MenuBuilders.MenuAbstract;
		}

		public static string Status()
		{
			Cores.Core core = Cores.Core.Instance;
			Cores.Game game = Cores.Game.Instance;
			string state = core.OnStateAwake ? "Awake" : core.OnStateLoad ? "Load" : core.OnStateMenu ? "Menu" : core.OnStateReady ? "Ready" : "Game";
			string menus = string.Join(",", MenuBuilders.Type.List.Where(d => MenuBuilders.Manager.Instance.MenuIsLoaded(d.Type)).Select(d => d.Name));
			return "core=" + state + "/" + core.Circumstance + " game=" + game.State + " score=" + game.Score + " points=" + core.Score + " universe=" + (core.CurrentUniverse ? core.CurrentUniverse.UniversData.name : "none") + " menus=" + menus;
		}

		// Where Unity's scene wires a button, the press is the menu's public method or its Button's onClick. Where the
		// menu holds the button or toggle (named after the method that it calls), the press goes only to one that is shown
		// and interactable, as Unity's UI sends it.
		public static string Click(string _menu, string _name)
		{
			MenuBuilders.MenuAbstract menu = Menu(_menu);
			if (menu == null)
			{
				return "no menu " + _menu;
			}
			Selectable[] controls = menu.GetComponentsInChildren<Selectable>(true).Where(s => s.name == _name).ToArray();
			Selectable control = controls.FirstOrDefault(s => Unpressable(s) == null);
			if (controls.Length > 0 && control == null)
			{
				return Unpressable(controls[0]);
			}
			MethodInfo method = menu.GetType().GetMethod(_name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(menu, null);
				return null;
			}
			FieldInfo field = menu.GetType().GetField(_name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			control = field != null && field.GetValue(menu) is Selectable selectable ? selectable : control;
			if (control != null && Unpressable(control) != null)
			{
				return Unpressable(control);
			}
			// A press on a toggle turns it over, as Unity's Toggle does.
			if (control is Toggle)
			{
				((Toggle)control).isOn = !((Toggle)control).isOn;
				return null;
			}
			// A Button field, or a button that the game wires at run time (a death card).
			if (control is Button)
			{
				((Button)control).onClick.Invoke();
				return null;
			}
			// A button of an object inside the menu (the egg) wired to that object's public method.
			foreach (MonoBehaviour behaviour in menu.GetComponentsInChildren<MonoBehaviour>())
			{
				method = behaviour.GetType().GetMethod(_name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (method != null && behaviour != menu)
				{
					method.Invoke(behaviour, null);
					return null;
				}
			}
			return "no button " + _name + " on " + _menu;
		}

		private static string Unpressable(Selectable _control)
		{
			return !_control.gameObject.activeInHierarchy ? _control.name + " is hidden" : !_control.interactable ? _control.name + " is not interactable" : null;
		}

		// A dropdown's option picked by its text, as a user picks it from the list.
		public static string Choose(string _menu, string _name, string _option)
		{
			MenuBuilders.MenuAbstract menu = Menu(_menu);
			if (menu == null)
			{
				return "no menu " + _menu;
			}
			FieldInfo field = menu.GetType().GetField(_name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			Dropdown dropdown = field == null ? null : field.GetValue(menu) as Dropdown;
			int index = dropdown == null ? -1 : dropdown.options.FindIndex(o => o.text == _option);
			if (index < 0)
			{
				return "no option " + _option + " in " + _name + " on " + _menu;
			}
			dropdown.value = index;
			return null;
		}

		// The menu's own fields (texts, toggles, dropdowns, objects shown or hidden, values), then the other texts under it.
		public static string Show(string _menu)
		{
			MenuBuilders.MenuAbstract menu = Menu(_menu);
			if (menu == null)
			{
				return ShowObject(_menu);
			}
			StringBuilder text = new StringBuilder();
			HashSet<object> shown = new HashSet<object>();
			foreach (FieldInfo field in menu.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				object value = field.GetValue(menu);
				string description = Describe(value);
				if (description != null)
				{
					shown.Add(value);
					text.AppendLine("  " + field.Name + ": " + description);
				}
			}
			foreach (Component component in menu.GetComponentsInChildren<Component>(true))
			{
				string description = shown.Contains(component) ? null : Describe(component);
				if (description != null && !(component is Behaviour && shown.Contains(component.gameObject)))
				{
					text.AppendLine("  " + component.name + ": " + description);
				}
			}
			return text.ToString().TrimEnd();
		}

		// An object of the scene by its name (a universe's prop, the camera): each object under it, shown or hidden, with
		// what its components keep.
		private static string ShowObject(string _name)
		{
			StringBuilder text = new StringBuilder();
			foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().SelectMany(t => t.GetComponentsInChildren<Transform>(true)).Distinct().Where(t => t.name == _name || t.name == _name + "(Clone)"))
			{
				foreach (Transform item in root.GetComponentsInChildren<Transform>(true))
				{
					text.AppendLine("  " + item.name + (item.gameObject.activeSelf ? "" : " (hidden)") + " at " + item.position);
					foreach (Component component in item.GetComponents<Component>().Where(c => !(c is Transform)))
					{
						text.Append("    " + component.GetType().Name);
						for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
						{
							foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
							{
								string description = Describe(field.GetValue(component));
								text.Append(description == null ? "" : " " + field.Name + "=" + description);
							}
						}
						text.AppendLine(component is Behaviour && !((Behaviour)component).enabled ? " (disabled)" : "");
					}
				}
			}
			return text.Length == 0 ? "no menu or object " + _name : text.ToString().TrimEnd();
		}

		private static string Describe(object _value)
		{
			if (_value is UnityEngine.Object && !(UnityEngine.Object)_value)
			{
				return null;
			}
			if (_value is Text)
			{
				return ((Text)_value).text;
			}
			if (_value is Toggle)
			{
				return ((Toggle)_value).isOn.ToString();
			}
			if (_value is Dropdown)
			{
				Dropdown dropdown = (Dropdown)_value;
				return dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : dropdown.value.ToString();
			}
			if (_value is GameObject)
			{
				return ((GameObject)_value).activeSelf ? "shown" : "hidden";
			}
			if (_value is Material)
			{
				return ((Material)_value).name;
			}
			if (_value is string || _value is bool || _value is int || _value is float || _value is Enum || _value is Vector3 || _value is Color)
			{
				return _value.ToString();
			}
			if (_value is IEnumerable<string> || _value is IDictionary<string, float> || _value is IDictionary<string, bool>)
			{
				return "[" + string.Join(",", ((System.Collections.IEnumerable)_value).Cast<object>()) + "]";
			}
			return null;
		}

		public static void Tap(Vector2 _position)
		{
			Touches(new[] { _position }, TouchPhase.Began);
			Engine.Frame();
			Touches(new[] { _position }, TouchPhase.Ended);
			Engine.Frame();
			Input.SetTouches(new Touch[0]);
		}

		public static void Hold(string _side, float _seconds)
		{
			List<Vector2> points = new List<Vector2>();
			if (_side == "left" || _side == "both")
			{
				points.Add(new Vector2(Screen.width * 0.1f, Screen.height * 0.5f));
			}
			if (_side == "right" || _side == "both")
			{
				points.Add(new Vector2(Screen.width * 0.9f, Screen.height * 0.5f));
			}
			int frames = Mathf.Max(2, Mathf.RoundToInt(_seconds * FramesPerSecond));
			for (int i = 0; i < frames && !Engine.QuitRequested; i++)
			{
				Touches(points, i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
				Engine.Frame();
			}
			Input.SetTouches(new Touch[0]);
		}

		private static void Touches(IList<Vector2> _points, TouchPhase _phase)
		{
			Touch[] touches = new Touch[_points.Count];
			for (int i = 0; i < touches.Length; i++)
			{
				touches[i] = new Touch { fingerId = i, position = _points[i], phase = _phase };
			}
			Input.SetTouches(touches);
		}

		public static void Key(KeyCode _key)
		{
			Input.SetKeys(new[] { _key }, new[] { _key });
			Engine.Frame();
			Input.SetKeys(new KeyCode[0], new KeyCode[0]);
			Engine.Frame();
		}

		// One typed command; returns what it prints before the status line, or null.
		public static string Execute(string _line)
		{
			string[] words = _line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return null;
			}
			switch (words[0])
			{
				case "wait":
					Frames(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
					return null;
				case "tap":
					Tap(words.Length >= 3 ? new Vector2(float.Parse(words[1]), float.Parse(words[2])) : new Vector2(Screen.width / 2f, Screen.height / 2f));
					return null;
				case "hold":
					Hold(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
					return null;
				case "key":
					Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					return null;
				case "click":
					// A finger's press takes a quarter of a second, past the game's own 0.2 s lock on clicks.
					string error = Click(words[1], words[2]);
					Frames(PressSeconds);
					return error;
				case "choose":
					string chosen = Choose(words[1], words[2], string.Join(" ", words.Skip(3)));
					Engine.Frame();
					return chosen;
				case "focus":
					Engine.Broadcast("OnApplicationFocus", bool.Parse(words[1]));
					Engine.Frame();
					return null;
				case "show":
					return Show(words[1]);
				case "quit":
					Engine.QuitRequested = true;
					return null;
				default:
					return "unknown command " + words[0];
			}
		}
	}
}
