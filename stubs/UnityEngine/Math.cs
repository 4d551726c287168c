// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Color, Mathf). Angles are worked
// out in double and cast to float, so axis-aligned directions give exactly 0, 90, 180 and -90.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);

        public float sqrMagnitude => x * x + y * y;
        public float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        // Unity's == is approximate; Equals is exact.
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        /// <summary>
        /// Returns the target itself once it is within reach.
        /// </summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            double dx = target.x - current.x, dy = target.y - current.y;
            double distance = Math.Sqrt(dx * dx + dy * dy);
            if (distance == 0 || distance <= maxDistanceDelta)
            {
                return target;
            }
            return new Vector2((float)(current.x + dx / distance * maxDistanceDelta), (float)(current.y + dy / distance * maxDistanceDelta));
        }

        /// <summary>
        /// Angle in degrees from one direction to the other, counter-clockwise positive, in
        /// -180..180; 0 when either vector is zero.
        /// </summary>
        public static float SignedAngle(Vector2 from, Vector2 to)
        {
            double cross = (double)from.x * to.y - (double)from.y * to.x;
            double dot = (double)from.x * to.x + (double)from.y * to.y;
            if (cross == 0 && dot == 0)
            {
                return 0;
            }
            return (float)(Math.Atan2(cross, dot) * 180.0 / Math.PI);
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Compares each axis within 1e-5, unlike Unity, which tests the squared distance against
        /// 1e-10; offsets of 0.9e-5 on all three axes are equal here, but their squared distance,
        /// about 2.4e-10, makes Unity's test false.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => Math.Abs(a.x - b.x) < 1e-5f && Math.Abs(a.y - b.y) < 1e-5f && Math.Abs(a.z - b.z) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            double dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            double distance = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance == 0 || distance <= maxDistanceDelta)
            {
                return target;
            }
            double f = maxDistanceDelta / distance;
            return new Vector3((float)(current.x + dx * f), (float)(current.y + dy * f), (float)(current.z + dz * f));
        }
    }

    /// <summary>
    /// Holds the Euler angles it was made from, normalised to [0, 360), which is all the scripts read.
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Keeps the given Euler angles, only wrapped into [0, 360); Unity stores a rotation as
        /// four components, so its eulerAngles can come back as a different triple for the same
        /// rotation, where this stub returns the input.
        /// </summary>
        private Vector3 euler;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { euler = new Vector3(Normalize(x), Normalize(y), Normalize(z)) };
        }

        public static Quaternion Euler(Vector3 angles) => Euler(angles.x, angles.y, angles.z);

        public Vector3 eulerAngles => euler;

        internal static float Normalize(float angle)
        {
            double a = angle % 360.0;
            if (a < 0)
            {
                a += 360.0;
            }
            float f = (float)a;
            return f >= 360f ? 0f : f + 0f;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// The shortest turn from one angle to another, in -180..180 degrees.
        /// </summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = Quaternion.Normalize(target - current);
            return delta > 180f ? delta - 360f : delta;
        }
    }
}
