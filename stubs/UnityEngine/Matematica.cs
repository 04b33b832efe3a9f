// Stand-in for Unity's maths types (Vector3, Quaternion, Mathf, Random, Color, Ray), in Unity's
// conventions (left-handed, Y up, Z forward, Euler order Z-X-Y); the maths hands on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        internal N.Vector3 n => new N.Vector3(x, y, z);
        internal static Vector3 De(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public float magnitude => n.Length();
        /// <summary>
        /// Below a length of 1e-6 this returns zero, but Unity's cut-off is 1e-5, so a vector whose
        /// length falls between the two is still normalised here.
        /// </summary>
        public Vector3 normalized => magnitude < 1e-6f ? zero : this / magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => n.GetHashCode();
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => De(N.Vector3.Lerp(a.n, b.n, Mathf.Clamp01(t)));

        /// <summary>Turns the direction and eases the length, as Unity's Slerp does.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float la = a.magnitude, lb = b.magnitude;
            if (la < 1e-6f || lb < 1e-6f) return Lerp(a, b, t);
            Vector3 da = a / la, db = b / lb;
            float angulo = (float)Math.Acos(Math.Clamp(N.Vector3.Dot(da.n, db.n), -1f, 1f));
            if (angulo < 1e-5f || Math.PI - angulo < 1e-3f) return Lerp(a, b, t);
            Vector3 d = (da * (float)Math.Sin((1 - t) * angulo) + db * (float)Math.Sin(t * angulo)) / (float)Math.Sin(angulo);
            return d * Mathf.Lerp(la, lb, t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        internal N.Quaternion n => new N.Quaternion(x, y, z, w);
        static Quaternion De(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
        const float rad = (float)(Math.PI / 180);

        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion Euler(float x, float y, float z) =>
            De(N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, y * rad) * N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitX, x * rad)
               * N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitZ, z * rad));

        public static Quaternion LookRotation(Vector3 f)
        {
            // A zero direction gives identity with no message. Unity also gives identity, but it
            // logs that the look rotation viewing vector is zero.
            if (f.magnitude < 1e-6f) return identity;
            float yaw = (float)Math.Atan2(f.x, f.z), pitch = (float)Math.Atan2(-f.y, Math.Sqrt(f.x * f.x + f.z * f.z));
            return Euler(pitch / rad, yaw / rad, 0);
        }

        public static Quaternion Inverse(Quaternion q) => De(N.Quaternion.Inverse(q.n));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => De(N.Quaternion.Slerp(a.n, b.n, Mathf.Clamp01(t)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => De(a.n * b.n);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.De(N.Vector3.Transform(v.n, q.n));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                float pitch = (float)Math.Asin(Math.Clamp(-f.y, -1f, 1f)), yaw = (float)Math.Atan2(f.x, f.z), roll = (float)Math.Atan2(r.y, u.y);
                return new Vector3(Grados(pitch), Grados(yaw), Grados(roll));
            }
        }
        static float Grados(float radianes) => ((radianes / rad) % 360 + 360) % 360;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distancia) => origin + direction * distancia;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        /// <summary>Goes from angle a toward b the short way round, in degrees.</summary>
        public static float LerpAngle(float a, float b, float t) => a + (((b - a) % 360 + 540) % 360 - 180) * Clamp01(t);
    }

    public static class Random
    {
        static System.Random azar = new System.Random();
        public static void InitState(int semilla) => azar = new System.Random(semilla);
        /// <summary>The maximum is excluded, as in Unity.</summary>
        public static int Range(int min, int max) => max <= min ? min : azar.Next(min, max);
        /// <summary>The maximum is included, as in Unity.</summary>
        public static float Range(float min, float max) => min + (float)azar.NextDouble() * (max - min);
    }
}
