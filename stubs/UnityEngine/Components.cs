// Stand-in for the Unity engine: 2D physics queries, input, sound, particles, sprites, materials, gizmos, logging and attributes.
// There is no speaker or renderer: a sound, a particle burst or a log message is one line on the console.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) => OverlapCircle(point, 0f, layerMask);

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

		// the circle colliders of objects active in hierarchy, on a layer in the mask, that the circle touches
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
			Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0
				&& MathF.Sqrt(MathF.Pow(c.transform.position.x - point.x, 2) + MathF.Pow(c.transform.position.y - point.y, 2)) <= radius + c.radius).ToArray();
	}

	public static class Input
	{
		// the key held this frame, by name ("left", "right", "up", "down", ...), or null for none: the start sets it
		public static string key;

		public static bool anyKey => key != null;

		/// <summary>
		/// The axis jumps straight to -1, 0 or 1 here, while Unity's GetAxis eases toward the value
		/// over several frames.
		/// </summary>
		public static float GetAxis(string axisName) =>
			axisName == "Horizontal" ? Axis("right", "left") : axisName == "Vertical" ? Axis("up", "down") : 0f;

		private static float Axis(string positive, string negative) => key == positive ? 1f : key == negative ? -1f : 0f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
	}

	public class ParticleSystem : Component
	{
		public void Play() => Console.WriteLine("particles: " + gameObject.name);
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	// only the editor draws gizmos
	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		// the alpha it is shown with; with nothing drawn, a fade takes it at once
		public float alpha { get; private set; } = 1f;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}
}
