using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

// The game's classes share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as Game joins it: one thread owns the window and its OpenGL context, keys and
/// clicks are real X events sent with xdotool, and what is drawn is read back from the screen.
/// </summary>
static class Harness
{
    public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
    static Game? game;

    static Harness()
    {
        new Thread(() => { foreach (var action in queue.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
    }

    /// <summary>Runs a test body on the thread that owns the game's window.</summary>
    public static void Do(Action body)
    {
        ExceptionDispatchInfo? error = null;
        using var done = new ManualResetEventSlim();
        queue.Add(() =>
        {
            try { body(); }
            catch (Exception e) { error = ExceptionDispatchInfo.Capture(e is TargetInvocationException t ? t.InnerException! : e); }
            finally { done.Set(); }
        });
        done.Wait();
        error?.Throw();
    }

    public static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, Any)!.GetValue(target)!;
    static void Call(string name, params object[] args) => typeof(Game).GetMethod(name, Any)!.Invoke(game, args);
    public static T Of<T>(string name) => Field<T>(game!, name);
    public static RenderWindow Window => Of<RenderWindow>("window");
    public static T Part<T>() => game!.gameObjects.OfType<T>().Single();
    public static InputManager Input => InputManager.Instance;

    /// <summary>
    /// A game after Initialize, reset by its own ResetGame to a new round: no keys held, no shots,
    /// no ammo pack and the pack timer at zero. A closed window is replaced by a new game.
    /// </summary>
    public static void Fresh()
    {
        if (game == null || !Window.IsOpen)
        {
            game = new Game();
            Call("Initialize");
        }
        Xdo("keyup w a s d space Up Down Left Right Return");
        Xdo("mouseup 1 mousemove 1900 1060");
        var keys = new[] { Keyboard.Key.W, Keyboard.Key.A, Keyboard.Key.S, Keyboard.Key.D, Keyboard.Key.Space, Keyboard.Key.Up, Keyboard.Key.Down, Keyboard.Key.Left, Keyboard.Key.Right, Keyboard.Key.Enter };
        Pump(() => !keys.Any(Input.GetKeyPressed));
        Input.Update(0);
        Call("ResetGame");
        // The hitboxes follow the players only in their Update, which Game.Update runs after the pickups.
        Game.playerWASD.Update(0);
        Game.playerARROW.Update(0);
        ProjectileManager.projectiles.Clear();
        var packs = Part<AmmosSpawner>();
        packs.Ammos.Clear();
        typeof(AmmosSpawner).GetField("timeSinceLastSpawn", Any)!.SetValue(packs, 0f);
        Step(0);
    }

    public static void Close()
    {
        if (game != null && Window.IsOpen)
            Window.Close();
    }

    public static void Step(float deltaTime) => Call("Update", deltaTime);
    public static void Draw() => Call("Draw");

    /// <summary>Dispatches the window's events until the condition holds.</summary>
    public static void Pump(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition() && clock.ElapsedMilliseconds < 3000)
        {
            Call("HandleEvents");
            Thread.Sleep(2);
        }
        Assert.True(condition(), "the window's events never got there");
    }

    public static void Hold(string xKey, Keyboard.Key key)
    {
        Xdo("keydown " + xKey);
        Pump(() => Input.GetKeyPressed(key));
    }

    public static void Release(string xKey, Keyboard.Key key)
    {
        Xdo("keyup " + xKey);
        Pump(() => Input.GetKeyUp(key));
    }

    public static Projectile Shot(float dx, float dy, float x, float y)
    {
        var projectile = new Projectile(new Vector2f(dx, dy), 400, new Vector2f(x, y));
        projectile.Initialize();
        ProjectileManager.projectiles.Add(projectile);
        return projectile;
    }

    public static void Place(Player player, float x, float y) => player.PlayerSprite.Position = new Vector2f(x, y);

    public static string Xdo(string args) => Run("xdotool", args);

    static string Run(string file, string args)
    {
        using var process = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true })!;
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>True when the screen's pixel is the colour, give or take what JPEG decoding moves.</summary>
    public static bool Shows(int x, int y, int r, int g, int b)
    {
        var text = Run("import", $"-window root -crop 1x1+{x}+{y} -depth 8 txt:-");
        int start = text.IndexOf("0,0: (");
        if (start < 0)
            return false;
        var rgb = text[(start + 6)..text.IndexOf(')', start)].Split(',').Select(int.Parse).ToArray();
        return Math.Abs(rgb[0] - r) <= 3 && Math.Abs(rgb[1] - g) <= 3 && Math.Abs(rgb[2] - b) <= 3;
    }

    public static void WaitFor(Func<bool> condition, string what)
    {
        var clock = Stopwatch.StartNew();
        while (!condition() && clock.Elapsed.TotalSeconds < 30)
            Thread.Sleep(50);
        Assert.True(condition(), what);
    }

    /// <summary>Program.Main on a thread of its own, as the program starts; returns once the start screen shows.</summary>
    public static Thread StartProgram()
    {
        Do(Close);
        var main = typeof(Program).GetMethod("Main", Any)!;
        var thread = new Thread(() => { try { main.Invoke(null, null); } catch (Exception) { } }) { IsBackground = true };
        thread.Start();
        WaitFor(() => Shows(960, 540, 32, 48, 96), "the start screen");
        return thread;
    }

    public static string WindowId() => Xdo("search --onlyvisible --name .").Trim().Split('\n').Last();

    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern long XInternAtom(IntPtr display, string name, bool onlyIfExists);
    [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, long window, bool propagate, long mask, long[] xevent);
    [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

    /// <summary>Asks the window to close, as a window manager's close button does (WM_DELETE_WINDOW).</summary>
    public static void SendClose(string windowId)
    {
        var display = XOpenDisplay(IntPtr.Zero);
        long window = long.Parse(windowId);
        // XClientMessageEvent: type, serial, send_event, display, window, message_type, format, data.
        var xevent = new long[24];
        xevent[0] = 33;
        xevent[4] = window;
        xevent[5] = XInternAtom(display, "WM_PROTOCOLS", false);
        xevent[6] = 32;
        xevent[7] = XInternAtom(display, "WM_DELETE_WINDOW", false);
        XSendEvent(display, window, false, 0, xevent);
        XCloseDisplay(display);
    }
}
