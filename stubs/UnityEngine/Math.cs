// Stand-in for the Unity engine: vectors, rotations and colours, with only the members that the
// game's scripts, the example and the tests call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
    }

    /// <summary>
    /// Unlike Unity's Vector3, which has an == that treats vectors under 1e-5 apart as equal, this
    /// stub has no == operator; Equals compares each field exactly in both.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 up => new Vector3(0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>
        /// Rotates a vector: v + 2w(u x v) + 2u x (u x v), u being the quaternion's vector part.
        /// </summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color blue => new Color { b = 1, a = 1 };
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})");
    }
}
