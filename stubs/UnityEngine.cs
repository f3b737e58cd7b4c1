// Stand-in for the Unity engine, which is not rebuilt: objects, components and a frame loop that
// the host drives with Loop.Run. Nothing is drawn; an object's active state prints when it changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Copies the original's GameObject with its components and children, and points the copies'
		/// references to parts of the original at the copied parts.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Copy(source, map);
			foreach (Object copy in map.Values)
			{
				for (Type type = copy.GetType(); type != null; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(copy) is Object value && map.TryGetValue(value, out Object mapped))
						{
							field.SetValue(copy, mapped);
						}
					}
				}
				if (copy is Transform transform)
				{
					transform.children = transform.children.ConvertAll(child => (Transform)map[child]);
				}
			}
			var root = (GameObject)map[source];
			root.name = source.name + "(Clone)";
			root.transform.parent = null;
			return (T)map[original];
		}

		private static void Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)source.MemberwiseClone();
			map[source] = copy;
			copy.components = source.components.ConvertAll(component =>
			{
				var copied = (Component)component.MemberwiseClone();
				map[component] = copied;
				Loop.Add(copied);
				return copied;
			});
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, map);
			}
		}

		public static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				Loop.Remove(component);
			}
			else if (obj is GameObject gameObject)
			{
				gameObject.transform.SetParent(null);
				foreach (Transform child in gameObject.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				gameObject.components.ForEach(Loop.Remove);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			if (activeSelf != value)
			{
				activeSelf = value;
				Console.WriteLine("{0}: active {1}", name, value);
			}
		}

		/// <summary>
		/// A Transform added replaces the one the object had, as a RectTransform does in Unity.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			if (component is Transform added)
			{
				components.Remove(transform);
				transform = added;
			}
			components.Add(component);
			Loop.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(component => component is T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Loop.StartCoroutine(routine);
		}
	}

	/// <summary>
	/// Positions are kept as they are set: no parent's position is added to a child's.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		internal Transform parent;
		public List<Transform> children { get; internal set; } = new List<Transform>();

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (this.parent != null)
			{
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Rect rect;
	}

	public struct Rect
	{
		public float width;
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Sprite : Object
	{
	}

	/// <summary>
	/// The camera made last stands for the one tagged MainCamera.
	/// </summary>
	public class Camera : Component
	{
		public static Camera main { get; private set; }

		public float orthographicSize;
		public float aspect;

		public Camera()
		{
			main = this;
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.WriteLine("error: {0}", message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The frame loop, in frames of 1/60 s. Each frame: Awake on each MonoBehaviour not yet awake,
	/// then Start on them, then Update on those of active GameObjects, then the coroutines that are due.
	/// </summary>
	public static class Loop
	{
		private const int FramesPerSecond = 60;

		private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		private static List<KeyValuePair<IEnumerator, int>> routines = new List<KeyValuePair<IEnumerator, int>>();
		private static int frame;

		/// <summary>
		/// Forgets every object and coroutine, so that a new scene starts alone.
		/// </summary>
		public static void Reset()
		{
			behaviours.Clear();
			awoken.Clear();
			started.Clear();
			routines.Clear();
			frame = 0;
		}

		public static void Run(float seconds)
		{
			Time.deltaTime = 1f / FramesPerSecond;
			for (int end = frame + (int)Math.Round(seconds * FramesPerSecond); frame < end; )
			{
				frame++;
				foreach (MonoBehaviour behaviour in behaviours.ToArray())
				{
					if (awoken.Add(behaviour))
					{
						Call(behaviour, "Awake");
					}
				}
				foreach (MonoBehaviour behaviour in behaviours.ToArray())
				{
					if (started.Add(behaviour))
					{
						Call(behaviour, "Start");
					}
				}
				foreach (MonoBehaviour behaviour in behaviours.ToArray())
				{
					if (behaviour.gameObject.activeSelf)
					{
						Call(behaviour, "Update");
					}
				}
				foreach (KeyValuePair<IEnumerator, int> routine in routines.ToArray())
				{
					if (routine.Value <= frame)
					{
						routines.Remove(routine);
						StartCoroutine(routine.Key);
					}
				}
			}
		}

		internal static void Add(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				behaviours.Add(behaviour);
			}
		}

		internal static void Remove(Component component)
		{
			behaviours.Remove(component as MonoBehaviour);
		}

		/// <summary>
		/// Runs the routine to its next yield, and keeps it until the frame it waits for.
		/// </summary>
		internal static void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				var wait = routine.Current as WaitForSeconds;
				int frames = wait == null ? 1 : (int)Math.Round(wait.seconds * FramesPerSecond);
				routines.Add(new KeyValuePair<IEnumerator, int>(routine, frame + frames));
			}
		}

		private static void Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(behaviour, null);
			}
		}
	}
}
