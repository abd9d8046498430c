using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Unity's part: the scene and prefab tables (Scenes.cs), the blank placeholders for serialized references that
	/// the inspector would have set, the frame loop and the host's typed commands.
	/// </summary>
	public static partial class Host
	{
		/// <summary>Frames a host drag takes to move the finger (a press frame before, a release frame after).</summary>
		public const int DragSteps = 10;

		/// <summary>The objects made as placeholders.</summary>
		static readonly HashSet<GameObject> placeholders = new HashSet<GameObject>();

		/// <summary>The camera of the screen last shown (the one touches go through).</summary>
		static Camera shown;

		/// <summary>Registers the tables and loads scene 0; the first frame runs it.</summary>
		public static void Start()
		{
			StandIn.Reset();
			placeholders.Clear();
			shown = null;
			StandIn.BeforeAwake = FillPlaceholders;
			RegisterScenes();
			RegisterPrefabs();
			Application.LoadLevel(0);
			Frame();
		}

		/// <summary>Runs one frame; as the renderer's plain stand-in, says when the screen shown changes camera.</summary>
		static void Frame()
		{
			StandIn.Frame();
			Camera camera = TouchHandler.CurrentCamera;
			if (camera != null && camera != shown)
				Console.WriteLine("[Host] camera: " + camera.name);
			shown = camera;
		}

		/// <summary>Runs one typed command; false once the game should stop.</summary>
		public static bool Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return true;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
			case "frames":
				int n = int.Parse(arg);
				for (int i = 0; i < n && !StandIn.QuitRequested; i++)
					Frame();
				break;
			case "click":
				GameObject target = GameObject.Find(arg);
				if (target != null)
					StandIn.Click(target);
				else
					StandIn.PressGuiButton(arg);
				Frame();
				Frame();
				if ((object)target == null && !StandIn.GuiButtonPressed(arg))
					Console.WriteLine("[Host] nothing named " + arg + " to click");
				break;
			case "drag":
				string[] dragArgs = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				GameObject dragged = GameObject.Find(dragArgs[0]);
				if (dragged == null)
				{
					Console.WriteLine("[Host] nothing named " + dragArgs[0] + " to drag");
					break;
				}
				StandIn.Drag(dragged, new Vector2(float.Parse(dragArgs[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(dragArgs[2], System.Globalization.CultureInfo.InvariantCulture)), DragSteps);
				for (int i = 0; i < DragSteps + 2; i++)
					Frame();
				break;
			case "key":
				StandIn.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Frame();
				Frame();
				break;
			case "shake":
				StandIn.Shake();
				Frame();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("[Host] unknown command: " + line);
				break;
			}
			return !StandIn.QuitRequested;
		}

		public static void Quit()
		{
			if (!StandIn.QuitRequested)
				Application.Quit();
		}

		/// <summary>
		/// Gives every still-null serialized field of the components just loaded what Unity's inspector and
		/// serializer would: strings "", lists and arrays empty, a blank placeholder for a reference (a GameObject
		/// named after the field, carrying a component of the field's type, each field its own; a blank asset).
		/// </summary>
		static void FillPlaceholders(IList<Component> components)
		{
			foreach (Component component in components)
			{
				for (Type type = component.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!IsSerialized(field) || LeftEmpty(field))
							continue;
						object value = field.GetValue(component);
						if (value != null && !(value is UnityEngine.Object) && IsSerializableClass(value.GetType()))
							FillData(value, 0);
						if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null)
							continue;
						object placeholder = Placeholder(field.FieldType, field.Name, component.transform);
						if (placeholder != null)
							field.SetValue(component, placeholder);
					}
				}
			}
		}

		/// <summary>
		/// A new object named after the field, a child of the component's own object. A placeholder's own fields take
		/// a component of their type from the placeholder chain they hang on, if it has one (a field of the type that
		/// made the placeholder points back at it, instead of making placeholders without end).
		/// </summary>
		static object Placeholder(Type type, string name, Transform owner)
		{
			if (type.IsAbstract || type.IsInterface)
				return null;
			if (type == typeof(GameObject))
				return Child(name, owner).gameObject;
			if (typeof(Component).IsAssignableFrom(type))
			{
				for (Transform t = owner; t != null && placeholders.Contains(t.gameObject); t = t.parent)
				{
					Component existing = t.GetComponent(type);
					if (existing != null)
						return existing;
				}
				GameObject go = Child(name, owner).gameObject;
				placeholders.Add(go);
				return go.GetComponent(type) ?? go.AddComponent(type);
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				UnityEngine.Object asset = type == typeof(Material) ? new Material(Shader.Find("Diffuse")) : (UnityEngine.Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			return EmptyData(type, 0);
		}

		/// <summary>A field Unity's serializer keeps: public or [SerializeField], not readonly or [NonSerialized].</summary>
		static bool IsSerialized(FieldInfo field)
		{
			return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), true));
		}

		static bool IsSerializableClass(Type type)
		{
			return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null
				&& type.Assembly != typeof(object).Assembly;
		}

		/// <summary>What Unity's serializer gives a data field it holds no value for: "", an empty array or list, a
		/// filled serializable object; null for anything else.</summary>
		static object EmptyData(Type type, int depth)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (IsSerializableClass(type))
				return FillData(Activator.CreateInstance(type), depth);
			return null;
		}

		/// <summary>
		/// As Unity's serializer, a serializable data object never holds null data: its null strings, arrays, lists and
		/// serializable objects are made empty (references to assets and objects stay None).
		/// </summary>
		static object FillData(object data, int depth)
		{
			if (depth > 6)
				return data;
			foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!IsSerialized(field))
					continue;
				object value = field.GetValue(data);
				if (value == null)
					field.SetValue(data, EmptyData(field.FieldType, depth + 1));
				else if (!(value is UnityEngine.Object) && IsSerializableClass(value.GetType()))
					FillData(value, depth + 1);
			}
			return data;
		}

		static Transform Child(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			return go.transform;
		}
	}
}
