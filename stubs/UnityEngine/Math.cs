// Stand-in for the game engine (UnityEngine): vector, quaternion, colour and helper maths.
// Not the engine itself; only the members the game calls, with real maths.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public float sqrMagnitude => x * x + y * y;
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
		/// <summary>
		/// Any index other than 0 reads or writes y here, where Unity throws
		/// IndexOutOfRangeException for an index outside 0 and 1.
		/// </summary>
		public float this[int i] { get => i == 0 ? x : y; set { if (i == 0) x = value; else y = value; } }
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override bool Equals(object o) => o is Vector2 v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2;
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		/// <summary>
		/// Any index other than 0 or 1 reads or writes z here, where Unity throws
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		public float this[int i]
		{
			get => i == 0 ? x : i == 1 ? y : z;
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => Normalize(this);
		public void Normalize() { this = Normalize(this); }
		public void Set(float nx, float ny, float nz) { x = nx; y = ny; z = nz; }
		public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		/// <summary>
		/// This is a plain clamped Lerp, unlike Unity, which turns the direction along the arc and
		/// blends the lengths. For (1,0,0) to (0,1,0) at t = 0.5 it gives (0.5,0.5,0) of length
		/// 0.71, where Unity gives a unit vector.
		/// </summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) => Lerp(a, b, t);
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d)
		{
			Vector3 v = b - a; float m = v.magnitude;
			return m <= d || m == 0 ? b : a + v / m * d;
		}
		public static Vector3 Reflect(Vector3 dir, Vector3 n) => dir - 2f * Dot(dir, n) * n;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Project(Vector3 v, Vector3 n) { float d = Dot(n, n); return d < 1e-10f ? zero : n * Dot(v, n) / d; }
		public static float Angle(Vector3 a, Vector3 b)
		{
			float d = a.magnitude * b.magnitude;
			return d < 1e-10f ? 0 : (float)(Math.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg);
		}
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		/// <summary>
		/// The absolute dot makes q and -q compare equal here, while Unity tests the plain dot
		/// against 1 minus 1e-6 without taking its absolute value.
		/// </summary>
		public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(Dot(a, b)) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals(object o) => o is Quaternion q && q == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode();

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return n < 1e-10f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
		Quaternion Norm() { float n = (float)Math.Sqrt(Dot(this, this)); return n < 1e-10f ? identity : new Quaternion(x / n, y / n, z / n, w / n); }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			double h = angle * Mathf.Deg2Rad / 2; float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		// Unity order: Z, then X, then Y.
		public static Quaternion Euler(float ex, float ey, float ez) =>
			AngleAxis(ey, Vector3.up) * AngleAxis(ex, Vector3.right) * AngleAxis(ez, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Norm();
				float sx = 2 * (q.w * q.x - q.y * q.z);
				float ex = (float)Math.Asin(Mathf.Clamp(sx, -1, 1));
				float ey = (float)Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
				float ez = (float)Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}
		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			from = from.normalized; to = to.normalized;
			float d = Vector3.Dot(from, to);
			if (d < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, from);
				return AngleAxis(180, axis);
			}
			Vector3 c = Vector3.Cross(from, to);
			return new Quaternion(c.x, c.y, c.z, 1 + d).Norm();
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			forward = forward.normalized;
			if (forward.sqrMagnitude < 1e-10f) return identity;
			Vector3 right = Vector3.Cross(up, forward);
			if (right.sqrMagnitude < 1e-10f) return FromToRotation(Vector3.forward, forward);
			right = right.normalized;
			Vector3 u = Vector3.Cross(forward, right);
			float m00 = right.x, m01 = u.x, m02 = forward.x;
			float m10 = right.y, m11 = u.y, m12 = forward.y;
			float m20 = right.z, m21 = u.z, m22 = forward.z;
			float tr = m00 + m11 + m22;
			Quaternion q;
			if (tr > 0) { float s = (float)Math.Sqrt(tr + 1) * 2; q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
			else if (m00 > m11 && m00 > m22) { float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
			else if (m11 > m22) { float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
			else { float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s); }
			return q.Norm();
		}
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Norm();
		}
		/// <summary>
		/// This is a normalized linear blend, unlike Unity's spherical interpolation. It follows
		/// the same path between the rotations, but the angle does not grow evenly with t, except
		/// at 0, 0.5 and 1.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Lerp(a, b, t);
		public static float Angle(Quaternion a, Quaternion b) => (float)(Math.Acos(Math.Min(Math.Abs(Dot(a.Norm(), b.Norm())), 1)) * 2 * Mathf.Rad2Deg);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static Color grey => gray;
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		// The engine compares colours approximately.
		public static bool operator ==(Color x, Color y)
		{
			Color d = x - y;
			return d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a < 1e-9f;
		}
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && c == this;
		public override int GetHashCode() => r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
		public float xMin { get => x; set { width += x - value; x = value; } }
		public float yMin { get => y; set { height += y - value; y = value; } }
		public float xMax { get => x + width; set => width = value - x; }
		public float yMax { get => y + height; set => height = value - y; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		public bool Contains(Vector3 p) => Contains((Vector2)p);
	}

	public struct Matrix4x4
	{
		public Quaternion rotation; public Vector3 position; public Vector3 scale;
		public static Matrix4x4 identity => new Matrix4x4 { rotation = Quaternion.identity, scale = Vector3.one };
		public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s) => new Matrix4x4 { position = p, rotation = q, scale = s };
		public Vector3 MultiplyPoint(Vector3 v) => position + rotation * Vector3.Scale(scale, v);
		public Vector3 MultiplyPoint3x4(Vector3 v) => MultiplyPoint(v);
		public Vector3 MultiplyVector(Vector3 v) => rotation * Vector3.Scale(scale, v);
		/// <summary>
		/// The parts are composed separately, unlike a real 4x4 product. When a has unequal scale
		/// and b is rotated, the true product shears, which this form cannot hold, so the resulting
		/// rotation and scale differ from Unity's.
		/// </summary>
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) =>
			new Matrix4x4 { position = a.MultiplyPoint(b.position), rotation = a.rotation * b.rotation, scale = Vector3.Scale(a.scale, b.scale) };
	}

	public struct BoneWeight
	{
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
		public float weight0, weight1, weight2, weight3;
	}

	public struct Ray
	{
		public Vector3 origin; Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction { get => dir; set => dir = value.normalized; }
		public Vector3 GetPoint(float d) => origin + dir * d;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Epsilon = float.Epsilon;
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int f) => Math.Abs(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static float Clamp(float v, float a, float b) => v < a ? a : v > b ? b : v;
		public static int Clamp(int v, int a, int b) => v < a ? a : v > b ? b : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards(float a, float b, float d) => Math.Abs(b - a) <= d ? b : a + Math.Sign(b - a) * d;
		public static float PingPong(float t, float len) { t %= 2 * len; if (t < 0) t += 2 * len; return len - Math.Abs(t - len); }
		public static float Repeat(float t, float len) => t - Floor(t / len) * len;
		public static float SmoothDamp(float current, float target, ref float vel, float smoothTime) =>
			SmoothDamp(current, target, ref vel, smoothTime, Infinity, Time.deltaTime);
		public static float SmoothDamp(float current, float target, ref float vel, float smoothTime, float maxSpeed) =>
			SmoothDamp(current, target, ref vel, smoothTime, maxSpeed, Time.deltaTime);
		public static float SmoothDamp(float current, float target, ref float vel, float smoothTime, float maxSpeed, float dt)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, x = omega * dt;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target, orig = target, maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (vel + omega * change) * dt;
			vel = (vel - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (orig - current > 0 == output > orig) { output = orig; vel = dt > 0 ? (output - orig) / dt : 0; }
			return output;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void Seed(int seed) => rng = new System.Random(seed);
		/// <summary>
		/// NextDouble never returns 1, while Unity documents value and the float Range as including
		/// both ends.
		/// </summary>
		public static float value => (float)rng.NextDouble();
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		// int version excludes max and returns min when min == max.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
