// Stand-in for SFML.Net's SFML.Window over CSFML 2.5 (csfml-window): only the members the game calls.
// The key codes are CSFML's sfKeyCode values.
using System;
using System.Runtime.InteropServices;
using SFML.Graphics;
using SFML.System;

namespace SFML.Window
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
            BitsPerPixel = 32;
        }
    }

    [Flags]
    public enum Styles : uint
    {
        Fullscreen = 8
    }

    public static class Keyboard
    {
        public enum Key
        {
            A = 0,
            D = 3,
            S = 18,
            W = 22,
            Space = 57,
            Enter = 58,
            Left = 71,
            Right = 72,
            Up = 73,
            Down = 74
        }
    }

    public static class Mouse
    {
        public enum Button
        {
            Left = 0
        }

        public static bool IsButtonPressed(Button button) => sfMouse_isButtonPressed(button);

        /// <summary>Position relative to the window's top-left corner, in pixels.</summary>
        public static Vector2i GetPosition(RenderWindow relativeTo) => sfMouse_getPositionRenderWindow(relativeTo.Handle);

        [DllImport("csfml-window")] static extern bool sfMouse_isButtonPressed(Button button);
        [DllImport("csfml-graphics")] static extern Vector2i sfMouse_getPositionRenderWindow(IntPtr window);
    }

    public class SizeEventArgs : EventArgs
    {
        public uint Width;
        public uint Height;
    }

    /// <summary>
    /// Only the key code is carried here, while SFML.Net's KeyEventArgs also has Alt, Control,
    /// Shift and System flags.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        public Keyboard.Key Code;
    }
}
