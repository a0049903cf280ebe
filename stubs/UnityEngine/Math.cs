// Stand-in for the engine's math types: only what src/ and play/ use.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
		public static Vector2 right => new Vector2 (1, 0);
		public static Vector2 up => new Vector2 (0, 1);
		public static Vector2 down => new Vector2 (0, -1);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>
	/// Keeps the Euler angles it was made from.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion ();
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color red => new Color (1, 0, 0, 1);
		public static Color green => new Color (0, 1, 0, 1);
	}

	/// <summary>
	/// Nothing reads where an overlay is drawn: it covers the screen.
	/// </summary>
	public struct Rect {
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public static class Mathf {
		public static float Abs (float f) => System.Math.Abs (f);
		public static float Floor (float f) => (float)System.Math.Floor (f);
		public static float Round (float f) => (float)System.Math.Round (f);
		public static float Sign (float f) => f >= 0 ? 1 : -1;
		public static float Min (float a, float b) => System.Math.Min (a, b);
		/// <summary>
		/// An empty list throws here, while Unity's Mathf.Min returns 0 for it.
		/// </summary>
		public static float Min (params float[] values) => System.Linq.Enumerable.Min (values);
		public static float Clamp (float value, float min, float max) => System.Math.Clamp (value, min, max);
		public static float Clamp01 (float value) => Clamp (value, 0, 1);
		/// <summary>
		/// Goes back and forth between 0 and length as t grows.
		/// </summary>
		public static float PingPong (float t, float length)
		{
			var m = t % (2 * length);
			if (m < 0)
				m += 2 * length;
			return length - System.Math.Abs (m - length);
		}
		/// <summary>
		/// A critically damped approach to target over about smoothTime, one deltaTime a call.
		/// </summary>
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime)
		{
			var dt = Time.deltaTime;
			var omega = 2 / System.Math.Max (0.0001f, smoothTime);
			var x = omega * dt;
			var decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			var change = current - target;
			var temp = (currentVelocity + omega * change) * dt;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			// Unity's SmoothDamp also limits speed to maxSpeed and stops at target rather than
			// passing it; this one does neither.
			return target + (change + temp) * decay;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)(random.Next (0, 1000001) / 1e6) * (max - min);
	}
}
