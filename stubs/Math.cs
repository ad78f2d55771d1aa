// A plain stand-in for the Unity engine: the vectors, colours and numbers that the game's scripts use.
namespace UnityEngine;

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 up => new(0, 1, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public record struct Vector4(float x, float y, float z, float w);

// Holds Euler angles in place of Unity's four numbers.
public record struct Quaternion(float x, float y, float z)
{
    public Vector3 eulerAngles => new(x, y, z);

    public static Quaternion Euler(float x, float y, float z) => new(x, y, z);
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
        new(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color white => new(1, 1, 1);
    public static Color black => new(0, 0, 0);
    public static Color red => new(1, 0, 0);

    public override string ToString() => this == red ? "red" : this == black ? "black" : $"rgba({r}, {g}, {b}, {a})";
}

public record struct Ray(Vector3 origin, Vector3 direction)
{
    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

/// <summary>
/// Unity normalizes the normal when a Plane is made; this stub uses it as given.
/// </summary>
public record struct Plane(Vector3 normal, float distance)
{
    public bool Raycast(Ray ray, out float enter)
    {
        float facing = Vector3.Dot(ray.direction, normal);
        enter = facing == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / facing;
        return enter > 0;
    }
}

public static class Mathf
{
    public static int FloorToInt(float f) => (int)System.Math.Floor(f);
    public static float Clamp01(float value) => System.Math.Max(0, System.Math.Min(1, value));
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

    // Smooth waves standing in for Perlin noise: the same point always gives the same value, between 0 and 1.
    public static float PerlinNoise(float x, float y) =>
        0.5f + 0.25f * (float)(System.Math.Sin(x * 1.7 + System.Math.Cos(y * 1.3)) + System.Math.Sin(y * 1.1 + System.Math.Cos(x * 0.9)));
}

public static class Random
{
    static System.Random random = new();

    public static void InitState(int seed) => random = new System.Random(seed);
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    /// <summary>
    /// Unity's float Range can return the maximum; here NextDouble stays below 1, so the maximum
    /// never comes back.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}
