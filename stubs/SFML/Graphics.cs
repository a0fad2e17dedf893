// Stand-in for SFML.Net's SFML.Graphics over CSFML 2.5 (csfml-graphics): only the members the game calls.
// Rect maths is plain managed code; windows, textures, sprites, text and views are CSFML objects.
using System;
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRect(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }

    /// <summary>
    /// A negative width or height makes the rect reach left or up from Left / Top.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;

        public FloatRect(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        private float MinX => Math.Min(Left, Left + Width);
        private float MaxX => Math.Max(Left, Left + Width);
        private float MinY => Math.Min(Top, Top + Height);
        private float MaxY => Math.Max(Top, Top + Height);

        public bool Contains(float x, float y) => x >= MinX && x < MaxX && y >= MinY && y < MaxY;

        public bool Intersects(FloatRect other) =>
            Math.Max(MinX, other.MinX) < Math.Min(MaxX, other.MaxX) &&
            Math.Max(MinY, other.MinY) < Math.Min(MaxY, other.MaxY);
    }

    /// <summary>
    /// Base of the game's objects; the game uses none of its members.
    /// </summary>
    public class Transformable
    {
    }

    /// <summary>
    /// This class never frees its CSFML object, and neither do the other classes here apart from
    /// Texture. SFML.Net's graphics classes free theirs on Dispose or when finalized.
    /// </summary>
    public class Image
    {
        internal readonly IntPtr Handle;

        public Image(string filename)
        {
            Handle = Loading.Check(sfImage_createFromFile(filename), "image", filename);
        }

        [DllImport("csfml-graphics")] static extern IntPtr sfImage_createFromFile(string filename);
    }

    public class Texture : IDisposable
    {
        internal readonly IntPtr Handle;

        public Texture(string filename)
        {
            Handle = Loading.Check(sfTexture_createFromFile(filename, IntPtr.Zero), "texture", filename);
        }

        public Texture(Texture copy)
        {
            Handle = sfTexture_copy(copy.Handle);
        }

        public Texture(Image image)
        {
            // Nothing checks the handle here, so a failed conversion leaves it at zero. SFML.Net's
            // Texture(Image) throws LoadingFailedException in that case.
            Handle = sfTexture_createFromImage(image.Handle, IntPtr.Zero);
        }

        public Vector2u Size => sfTexture_getSize(Handle);

        /// <summary>
        /// Each call destroys the CSFML texture again, and there is no finalizer. SFML.Net's
        /// Dispose frees the texture only once, and its finalizer frees one that was never
        /// disposed.
        /// </summary>
        public void Dispose() => sfTexture_destroy(Handle);

        [DllImport("csfml-graphics")] static extern IntPtr sfTexture_createFromFile(string filename, IntPtr area);
        [DllImport("csfml-graphics")] static extern IntPtr sfTexture_createFromImage(IntPtr image, IntPtr area);
        [DllImport("csfml-graphics")] static extern IntPtr sfTexture_copy(IntPtr texture);
        [DllImport("csfml-graphics")] static extern Vector2u sfTexture_getSize(IntPtr texture);
        [DllImport("csfml-graphics")] static extern void sfTexture_destroy(IntPtr texture);
    }

    public class Font
    {
        internal readonly IntPtr Handle;

        public Font(string filename)
        {
            Handle = Loading.Check(sfFont_createFromFile(filename), "font", filename);
        }

        [DllImport("csfml-graphics")] static extern IntPtr sfFont_createFromFile(string filename);
    }

    public class Sprite
    {
        internal readonly IntPtr Handle;
        private readonly Texture texture; // the sprite draws from it, so it lives as long as the sprite

        public Sprite(Texture texture)
        {
            this.texture = texture;
            Handle = sfSprite_create();
            sfSprite_setTexture(Handle, texture.Handle, true);
        }

        public Vector2f Position
        {
            get => sfSprite_getPosition(Handle);
            set => sfSprite_setPosition(Handle, value);
        }

        public Vector2f Scale
        {
            get => sfSprite_getScale(Handle);
            set => sfSprite_setScale(Handle, value);
        }

        public Vector2f Origin
        {
            get => sfSprite_getOrigin(Handle);
            set => sfSprite_setOrigin(Handle, value);
        }

        public float Rotation
        {
            get => sfSprite_getRotation(Handle);
            set => sfSprite_setRotation(Handle, value);
        }

        public IntRect TextureRect
        {
            get => sfSprite_getTextureRect(Handle);
            set => sfSprite_setTextureRect(Handle, value);
        }

        [DllImport("csfml-graphics")] static extern IntPtr sfSprite_create();
        [DllImport("csfml-graphics")] static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, bool resetRect);
        [DllImport("csfml-graphics")] static extern Vector2f sfSprite_getPosition(IntPtr sprite);
        [DllImport("csfml-graphics")] static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
        [DllImport("csfml-graphics")] static extern Vector2f sfSprite_getScale(IntPtr sprite);
        [DllImport("csfml-graphics")] static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
        [DllImport("csfml-graphics")] static extern Vector2f sfSprite_getOrigin(IntPtr sprite);
        [DllImport("csfml-graphics")] static extern void sfSprite_setOrigin(IntPtr sprite, Vector2f origin);
        [DllImport("csfml-graphics")] static extern float sfSprite_getRotation(IntPtr sprite);
        [DllImport("csfml-graphics")] static extern void sfSprite_setRotation(IntPtr sprite, float angle);
        [DllImport("csfml-graphics")] static extern IntRect sfSprite_getTextureRect(IntPtr sprite);
        [DllImport("csfml-graphics")] static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rectangle);
    }

    public class Text
    {
        internal readonly IntPtr Handle;
        private readonly Font font; // the text draws with it, so it lives as long as the text

        public Text(string str, Font font, uint characterSize)
        {
            this.font = font;
            Handle = sfText_create();
            sfText_setFont(Handle, font.Handle);
            sfText_setCharacterSize(Handle, characterSize);
            DisplayedString = str;
        }

        public string DisplayedString
        {
            get => Marshal.PtrToStringUTF8(sfText_getString(Handle)) ?? "";
            set => sfText_setString(Handle, value);
        }

        public Vector2f Position
        {
            get => sfText_getPosition(Handle);
            set => sfText_setPosition(Handle, value);
        }

        public Color FillColor
        {
            get => sfText_getFillColor(Handle);
            set => sfText_setFillColor(Handle, value);
        }

        [DllImport("csfml-graphics")] static extern IntPtr sfText_create();
        [DllImport("csfml-graphics")] static extern void sfText_setFont(IntPtr text, IntPtr font);
        [DllImport("csfml-graphics")] static extern void sfText_setCharacterSize(IntPtr text, uint size);
        [DllImport("csfml-graphics")] static extern IntPtr sfText_getString(IntPtr text);
        [DllImport("csfml-graphics")] static extern void sfText_setString(IntPtr text, [MarshalAs(UnmanagedType.LPUTF8Str)] string str);
        [DllImport("csfml-graphics")] static extern Vector2f sfText_getPosition(IntPtr text);
        [DllImport("csfml-graphics")] static extern void sfText_setPosition(IntPtr text, Vector2f position);
        [DllImport("csfml-graphics")] static extern Color sfText_getFillColor(IntPtr text);
        [DllImport("csfml-graphics")] static extern void sfText_setFillColor(IntPtr text, Color color);
    }

    public class RectangleShape
    {
        internal readonly IntPtr Handle;

        public RectangleShape(Vector2f size)
        {
            Handle = sfRectangleShape_create();
            sfRectangleShape_setSize(Handle, size);
        }

        public Vector2f Position
        {
            get => sfRectangleShape_getPosition(Handle);
            set => sfRectangleShape_setPosition(Handle, value);
        }

        public FloatRect GetGlobalBounds() => sfRectangleShape_getGlobalBounds(Handle);

        [DllImport("csfml-graphics")] static extern IntPtr sfRectangleShape_create();
        [DllImport("csfml-graphics")] static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport("csfml-graphics")] static extern Vector2f sfRectangleShape_getPosition(IntPtr shape);
        [DllImport("csfml-graphics")] static extern void sfRectangleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport("csfml-graphics")] static extern FloatRect sfRectangleShape_getGlobalBounds(IntPtr shape);
    }

    public class View
    {
        internal readonly IntPtr Handle;

        public View(Vector2f center, Vector2f size)
        {
            Handle = sfView_create();
            sfView_setCenter(Handle, center);
            sfView_setSize(Handle, size);
        }

        [DllImport("csfml-graphics")] static extern IntPtr sfView_create();
        [DllImport("csfml-graphics")] static extern void sfView_setCenter(IntPtr view, Vector2f center);
        [DllImport("csfml-graphics")] static extern void sfView_setSize(IntPtr view, Vector2f size);
    }

    public class RenderWindow
    {
        internal readonly IntPtr Handle;

        public event EventHandler? Closed;
        public event EventHandler<SizeEventArgs>? Resized;
        public event EventHandler<KeyEventArgs>? KeyPressed;
        public event EventHandler<KeyEventArgs>? KeyReleased;

        public RenderWindow(VideoMode mode, string title, Styles style)
        {
            Handle = sfRenderWindow_create(mode, title, (uint)style, IntPtr.Zero);
        }

        public bool IsOpen => sfRenderWindow_isOpen(Handle);

        public Vector2u Size
        {
            get => sfRenderWindow_getSize(Handle);
            set => sfRenderWindow_setSize(Handle, value);
        }

        public void Close() => sfRenderWindow_close(Handle);

        public void Clear() => Clear(Color.Black);

        public void Clear(Color color) => sfRenderWindow_clear(Handle, color);

        public void Draw(Sprite sprite) => sfRenderWindow_drawSprite(Handle, sprite.Handle, IntPtr.Zero);

        public void Draw(Text text) => sfRenderWindow_drawText(Handle, text.Handle, IntPtr.Zero);

        public void Display() => sfRenderWindow_display(Handle);

        public void SetView(View view) => sfRenderWindow_setView(Handle, view.Handle);

        /// <summary>Goes through the window's current view.</summary>
        public Vector2f MapPixelToCoords(Vector2i point) => sfRenderWindow_mapPixelToCoords(Handle, point, IntPtr.Zero);

        /// <summary>Raises Closed, Resized, KeyPressed and KeyReleased for each pending event.</summary>
        public void DispatchEvents()
        {
            while (sfRenderWindow_pollEvent(Handle, out Event e))
            {
                // Events of any other type are taken off the queue and dropped here. SFML.Net's
                // DispatchEvents raises a matching event for each kind, such as mouse, text and
                // focus events.
                switch (e.Type)
                {
                    case EventType.Closed:
                        Closed?.Invoke(this, EventArgs.Empty);
                        break;
                    case EventType.Resized:
                        Resized?.Invoke(this, new SizeEventArgs { Width = (uint)e.A, Height = (uint)e.B });
                        break;
                    case EventType.KeyPressed:
                        KeyPressed?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.A });
                        break;
                    case EventType.KeyReleased:
                        KeyReleased?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.A });
                        break;
                }
            }
        }

        private enum EventType
        {
            Closed = 0,
            Resized = 1,
            KeyPressed = 5,
            KeyReleased = 6
        }

        /// <summary>CSFML's sfEvent union (24 bytes): the type, then size.width/height or key.code in A and B.</summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Event
        {
            public EventType Type;
            public int A;
            public int B;
            public int C;
            public int D;
            public int E;
        }

        [DllImport("csfml-graphics")] static extern IntPtr sfRenderWindow_create(VideoMode mode, [MarshalAs(UnmanagedType.LPUTF8Str)] string title, uint style, IntPtr settings);
        [DllImport("csfml-graphics")] static extern bool sfRenderWindow_isOpen(IntPtr window);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_close(IntPtr window);
        [DllImport("csfml-graphics")] static extern Vector2u sfRenderWindow_getSize(IntPtr window);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_setSize(IntPtr window, Vector2u size);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, IntPtr states);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, IntPtr states);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_display(IntPtr window);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_setView(IntPtr window, IntPtr view);
        [DllImport("csfml-graphics")] static extern Vector2f sfRenderWindow_mapPixelToCoords(IntPtr window, Vector2i point, IntPtr view);
        [DllImport("csfml-graphics")] static extern bool sfRenderWindow_pollEvent(IntPtr window, out Event e);
    }
}
