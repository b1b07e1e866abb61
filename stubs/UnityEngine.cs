// Stand-in for UnityEngine's value types and helpers.
namespace UnityEngine;

/// <summary>A point or direction.</summary>
public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 zero => default;
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

/// <summary>A 2D value.</summary>
public struct Vector2(float x, float y)
{
    public float x = x, y = y;
}

/// <summary>A rotation.</summary>
public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;

    /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
    public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
        return v + t * q.w + Cross(u, t);
    }

    static Quaternion Turn(float degrees, float x, float y, float z)
    {
        float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
        return new Quaternion(x * s, y * s, z * s, MathF.Cos(half));
    }

    static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

/// <summary>A colour.</summary>
public struct Color(float r, float g, float b, float a)
{
    public float r = r, g = g, b = b, a = a;
}

/// <summary>Float helpers.</summary>
public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0, 1);
}

/// <summary>The clock: a fixed step a frame.</summary>
public static class Time
{
    public static float deltaTime = 0.02f, time;
}

/// <summary>The log, on standard error.</summary>
public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public enum CursorLockMode { None, Locked }

/// <summary>The cursor's lock.</summary>
public static class Cursor
{
    public static CursorLockMode lockState;
}

public enum ForceMode { Impulse }

/// <summary>Makes a coroutine wait.</summary>
public class WaitForSeconds(float seconds)
{
    public readonly float seconds = seconds;
}

/// <summary>Marks a field that a scene load fills.</summary>
public class SerializeField : Attribute { }

/// <summary>An inspector heading.</summary>
public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

/// <summary>An inspector slider's range.</summary>
public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}
