// Stand-in for SFML.Net's SFML.System over CSFML 2.5 (csfml-system): only the members the game calls.
// Vector maths is plain managed code; the clock calls CSFML.
using System;
using System.Runtime.InteropServices;

namespace SFML.System
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator +(Vector2f a, Vector2f b) => new Vector2f(a.X + b.X, a.Y + b.Y);
        public static Vector2f operator *(Vector2f v, float f) => new Vector2f(v.X * f, v.Y * f);
        public static Vector2f operator /(Vector2f v, float f) => new Vector2f(v.X / f, v.Y / f);
        public static bool operator ==(Vector2f a, Vector2f b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Vector2f a, Vector2f b) => !(a == b);
        public static explicit operator Vector2f(Vector2u v) => new Vector2f(v.X, v.Y);

        public override bool Equals(object? obj) => obj is Vector2f other && this == other;
        public override int GetHashCode() => HashCode.Combine(X, Y);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2i
    {
        public int X;
        public int Y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2u
    {
        public uint X;
        public uint Y;

        public Vector2u(uint x, uint y)
        {
            X = x;
            Y = y;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Time
    {
        private long microseconds;

        public float AsSeconds() => microseconds / 1000000f;
    }

    public class Clock
    {
        private readonly IntPtr handle;

        public Clock()
        {
            handle = sfClock_create();
        }

        public Time ElapsedTime => sfClock_getElapsedTime(handle);

        public Time Restart() => sfClock_restart(handle);

        [DllImport("csfml-system")] static extern IntPtr sfClock_create();
        [DllImport("csfml-system")] static extern Time sfClock_getElapsedTime(IntPtr clock);
        [DllImport("csfml-system")] static extern Time sfClock_restart(IntPtr clock);
    }
}

namespace SFML
{
    internal static class Loading
    {
        /// <summary>CSFML answers a failed load with a null handle; the game expects an exception instead.</summary>
        public static IntPtr Check(IntPtr handle, string what, string filename)
        {
            // SFML.Net throws its own LoadingFailedException, which is not an IOException, so a
            // catch written for one type does not catch the other.
            if (handle == IntPtr.Zero)
                throw new global::System.IO.IOException($"Failed to load {what} from file {filename}");
            return handle;
        }
    }
}
