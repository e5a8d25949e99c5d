// Stand-in for the Unity engine's value types and helpers: Vector2, Vector3, Color, Rect, Bounds,
// Mathf, Random and Time (a fixed 0.02 s step).
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { Vector2 d = a - b; return d.x * d.x + d.y * d.y < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }

		/// <summary>Moves at most maxDistanceDelta toward target, reaching it exactly; a step that
		/// would stop short by less than the == tolerance lands on it, as a phone's varying frame
		/// times make it do.</summary>
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 d = target - current;
			float length = (float)System.Math.Sqrt(d.x * d.x + d.y * d.y);
			return length <= maxDistanceDelta + 1e-5f ? target : current + d / length * maxDistanceDelta;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		/// <summary>
		/// Prints only x and y, unlike Unity, which prints all three components.
		/// </summary>
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static bool operator ==(Color x, Color y)
		{
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-9f;
		}
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return "rgba(" + r.ToString("0.##") + ", " + g.ToString("0.##") + ", " + b.ToString("0.##") + ", " + a.ToString("0.##") + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		/// <summary>
		/// The right and top edges count as inside, where Unity's Rect.Contains leaves them out.
		/// </summary>
		public bool Contains(Vector2 p) { return p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)System.Math.Round(f, System.MidpointRounding.ToEven); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so each run draws the same numbers until Seed is called; Unity seeds its
		/// generator differently at each start.
		/// </summary>
		static System.Random random = new System.Random(0);
		internal static void Seed(int seed) { random = new System.Random(seed); }

		/// <summary>An int from min up to max, max excluded (min when they meet).</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>A float between the two, both included, in either order.</summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		internal static float now;
		/// <summary>
		/// Every frame counts as the same step here, whereas Unity gives the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}
}
