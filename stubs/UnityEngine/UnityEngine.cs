// Stands in for the Unity engine, which these machines lack: only the members that src/ calls,
// and those that the console host and the tests need to play the engine's part. It renders nothing.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name) { this.name = name; }

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, public or private and without arguments, on each component,
		/// as the engine calls Awake, Start, Update and OnDestroy.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components)
				component.GetType()
					.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)
					?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component { }

	public class WheelCollider : Component { }

	public class Light : Behaviour { }

	public class Texture2D : Object { }

	public class Material : Object
	{
		private readonly HashSet<string> keywords = new HashSet<string>();

		public Color color { get; set; }

		public void EnableKeyword(string keyword) { keywords.Add(keyword); }

		public void DisableKeyword(string keyword) { keywords.Remove(keyword); }

		public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	/// <summary>Keeps the triggers that are set; there is no state machine to consume them.</summary>
	public class Animator : Behaviour
	{
		private readonly HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name) { triggers.Add(name); }

		public void ResetTrigger(string name) { triggers.Remove(name); }

		public bool GetBool(string name) => triggers.Contains(name);
	}

	public class LightmapData
	{
		public Texture2D lightmapDir { get; set; }
		public Texture2D lightmapColor { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public static class Time
	{
		/// <summary>Set by the host before each frame.</summary>
		public static float deltaTime { get; set; }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application
	{
		/// <summary>There is no browser here: the address is written to standard output.</summary>
		public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute { }

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute { }

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class Tooltip : System.Attribute
	{
		public readonly string tooltip;

		public Tooltip(string tooltip) { this.tooltip = tooltip; }
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class Range : System.Attribute
	{
		public readonly float min, max;

		public Range(float min, float max) { this.min = min; this.max = max; }
	}
}
