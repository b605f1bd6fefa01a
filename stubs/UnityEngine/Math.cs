// Stand-in for UnityEngine's math types (Vector3, Quaternion, Color, Mathf, Random): not Unity,
// only the members that the project and the example call.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static readonly Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0);
        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = System.Math.PI / 360;
            Quaternion qx = new Quaternion((float)System.Math.Sin(x * h), 0, 0, (float)System.Math.Cos(x * h));
            Quaternion qy = new Quaternion(0, (float)System.Math.Sin(y * h), 0, (float)System.Math.Cos(y * h));
            Quaternion qz = new Quaternion(0, 0, (float)System.Math.Sin(z * h), (float)System.Math.Cos(z * h));
            return qy * qx * qz;
        }

        // Each angle from 0 to 360, as Unity reads them back.
        public Vector3 eulerAngles
        {
            get
            {
                double sx = System.Math.Max(-1, System.Math.Min(1, 2 * (w * x - y * z)));
                double ax = System.Math.Asin(sx);
                double ay = System.Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double az = System.Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        static float Degrees(double radians)
        {
            // Angles are rounded to four decimal places, which Unity does not do.
            double d = System.Math.Round(radians * 180 / System.Math.PI, 4) % 360;
            return (float)(d < 0 ? d + 360 : d);
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // Whole numbers from min up to, not including, max.
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }
}
