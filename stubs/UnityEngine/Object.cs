// Stand-in for the Unity engine: objects, components and behaviours, with only the members the game and its start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object o) => o is not null && !(o is Component c ? c.gameObject : o).destroyed;

		// the clone is active and in play, whatever the original's state (the start keeps its prefabs inactive, out of play)
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Only components are copied, not children, while Unity also clones child objects.
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component component in original.components)
				if (component is not Transform)
					clone.components.Add(component.Clone(clone));
			return clone;
		}

		public static void Destroy(Object obj)
		{
			// Takes effect at once, while Unity destroys at the end of the frame. A component
			// destroyed alone still tests true here.
			obj.destroyed = true;
			PlayerLoop.objects.Remove(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
			PlayerLoop.objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public bool CompareTag(string tag) => this.tag == tag;
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);

		internal Component Clone(GameObject owner)
		{
			var clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			clone.awoken = clone.started = false;
			return clone;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine, null);

		public void StartCoroutine(string methodName) => PlayerLoop.StartCoroutine(this, (IEnumerator)PlayerLoop.Call(this, methodName), methodName);

		public void StopCoroutine(IEnumerator routine) => PlayerLoop.coroutines.RemoveAll(c => c.routine == routine);

		public void StopCoroutine(string methodName) => PlayerLoop.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
	}

	public class Transform : Component
	{
		private Quaternion localRotation = Quaternion.identity;

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parent = newParent;
			position = worldPosition;
			rotation = worldRotation;
		}

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

		// turns the forward (z) axis to the point, keeping the up (y) axis upright
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 forward = (worldPosition - position).normalized;
			rotation = Quaternion.Euler(-System.MathF.Asin(forward.y) / Mathf.Deg2Rad, System.MathF.Atan2(forward.x, forward.z) / Mathf.Deg2Rad, 0f);
		}
	}
}
