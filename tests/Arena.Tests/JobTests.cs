/*
 * Drives the game through each of its jobs in two ways. Some tests start Program.Main on a thread
 * of its own through Harness.StartProgram and act mostly from outside, with xdotool input, X close
 * requests and screen pixels. The others run their body through Harness.Do on the thread that owns
 * the window and begin with Harness.Fresh. They advance the game by calling its Update with chosen
 * frame times, so the numbers they assert follow from those times. Hold and Release pump the
 * window's events before a Step, so InputManager already reports the key when Update reads it.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;
using static Harness;

/// <summary>
/// One test for each job the game offers, through Game as the program joins it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Holding the left button at (300, 650) must end Main. The button is released in finally so
    /// that a failed join does not leave it down for later tests.
    /// </summary>
    [Fact]
    public void ProgramOpensFullScreenOnTheStartScreenAndExitCloses()
    {
        var program = StartProgram();
        Assert.Contains("Geometry: 1920x1080", Xdo("getwindowgeometry " + WindowId()));
        Xdo("mousemove 300 650 mousedown 1");
        try { Assert.True(program.Join(10000), "Exit did not close the window"); }
        finally { Xdo("mouseup 1"); }
    }

    [Fact]
    public void StartPlaysTheIntroThenTheRoundTakesKeys()
    {
        var program = StartProgram();
        Xdo("mousemove 300 450 mousedown 1");
        WaitFor(() => Shows(960, 540, 0, 255, 255), "the intro frames");
        Xdo("mouseup 1");
        WaitFor(() => Shows(960, 540, 200, 200, 200), "the round over its background");
        Xdo("keydown d");
        // Position 160 lies just right of the WASD reset spot at x 150, which the hit test
        // asserts, so any walking to the right passes it.
        WaitFor(() => Game.playerWASD.PlayerSprite.Position.X > 160, "WASD walking");
        Xdo("keyup d");
        SendClose(WindowId());
        Assert.True(program.Join(10000));
    }

    [Fact]
    public void PlayersWalkAnimatedAndFaceTheirLastWay() => Do(() =>
    {
        Fresh();
        Hold("d", Keyboard.Key.D);
        Hold("Left", Keyboard.Key.Left);
        Step(0.1f);
        Step(0.1f);
        Sprite wasd = Game.playerWASD.PlayerSprite, arrow = Game.playerARROW.PlayerSprite;
        // Both players start from their reset spots at x 150 and x 1800. Two 0.1 s steps must move
        // each player 60 pixels, to 210 and to 1740, which is 300 pixels a second.
        Assert.Equal(210, wasd.Position.X, 1);
        Assert.Equal(1740, arrow.Position.X, 1);
        Assert.Equal((4 * 360, 440), (wasd.TextureRect.Top, wasd.TextureRect.Width)); // a frame of the Right row
        // The ARROW player, walking left, is drawn mirrored through a negative horizontal scale.
        Assert.True(arrow.Scale.X < 0);
        Release("d", Keyboard.Key.D);
        Release("Left", Keyboard.Key.Left);
        Step(0.1f);
        Assert.Equal(210, wasd.Position.X, 1);
        Assert.Equal((1, AnimationPlayer.RightIdle), (Game.playerWASD.lookingDirection, Game.playerWASD.currentAnimation));
        Assert.Equal((3, AnimationPlayer.RightIdle), (Game.playerARROW.lookingDirection, Game.playerARROW.currentAnimation));
    });

    [Fact]
    public void EachPressFiresOneShotInTheFacingDirection() => Do(() =>
    {
        Fresh();
        Hold("space", Keyboard.Key.Space);
        Hold("Return", Keyboard.Key.Enter);
        // The keys are still held for the second step, and there must still be only one shot each,
        // so a held key fires once and not on every frame.
        Step(0.01f);
        Step(0.01f);
        Assert.Equal(new[] { new Vector2f(0, -1), new Vector2f(0, 1) }, ProjectileManager.projectiles.Select(p => p.direction));
        // Each shot costs one of the seven ammo that a round starts with.
        Assert.Equal((6, 6), (Hud.ammoWASD, Hud.ammoARROW));
        Release("space", Keyboard.Key.Space);
        // This step, taken between the release and the new press, lets the game see Space come up,
        // so the next press fires a third shot.
        Step(0.01f);
        Hold("space", Keyboard.Key.Space);
        Step(0.01f);
        Assert.Equal(3, ProjectileManager.projectiles.Count);
        Assert.Equal(5, Hud.ammoWASD);
    });

    [Fact]
    public void ShotsFlyBounceOffTerrainAndLeaveOffScreen() => Do(() =>
    {
        Fresh();
        var bouncing = Shot(1, 0, 880, 800); // towards the box at x 939
        var leaving = Shot(0, 1, 1700, 1060);
        // Five steps of 0.05 s at speed 400 cover 100 pixels. The first shot meets the box 59
        // pixels away and turns back. The second shot, starting at y 1060, would end near y 1160,
        // below the 1080-pixel-high screen, so only the first shot remains.
        for (int i = 0; i < 5; i++)
            Step(0.05f);
        Assert.Equal(new Vector2f(-1, 0), bouncing.direction);
        Assert.Equal(new[] { bouncing }, ProjectileManager.projectiles);
    });

    [Fact]
    public void AHitResetsTheRoundAndCostsTheHitPlayerAHeart() => Do(() =>
    {
        Fresh();
        Place(Game.playerWASD, 700, 650);
        Hud.ammoWASD = 2;
        // This shot starts on the ARROW player's reset spot at (1800, 150), so ARROW is the player
        // hit and drops from 3 hearts to 2. The WASD player's moved position and its 2 ammo let
        // the test see the reset put both back.
        Shot(1, 0, 1800, 150);
        Shot(0, 1, 1700, 600);
        // Two 0.001 s steps move each shot only 0.4 pixels, so the result comes from the hit and
        // not from the shots travelling.
        Step(0.001f);
        Step(0.001f);
        Assert.Empty(ProjectileManager.projectiles);
        Assert.Equal((3, 2), (Game.HeartWASD, Game.HeartARROW));
        Assert.Equal(new Vector2f(150, 900), Game.playerWASD.PlayerSprite.Position);
        Assert.Equal(new Vector2f(1800, 150), Game.playerARROW.PlayerSprite.Position);
        Assert.Equal((7, 7), (Hud.ammoWASD, Hud.ammoARROW));
    });

    [Fact]
    public void AnAmmoPackAppearsAfterFiveSecondsAndGivesOneAmmo() => Do(() =>
    {
        Fresh();
        var packs = Part<AmmosSpawner>().Ammos;
        // Fresh sets the pack timer to zero. After 4.9 s there is no pack, and after 0.2 s more,
        // 5.1 s in all, there is one.
        Step(4.9f);
        Assert.Empty(packs);
        Step(0.2f);
        Assert.Single(packs);
        Hud.ammoWASD = 5;
        Place(Game.playerWASD, 1100, 500);
        // The pickup takes two steps. Place moves only the sprite, and the hitbox catches up in
        // the player's Update, which Harness.Fresh notes runs after the pickups.
        Step(0.001f);
        Step(0.001f);
        Assert.Empty(packs);
        Assert.Equal(6, Hud.ammoWASD);
    });

    [Fact]
    public void ThePowerUpTurnsOnOneTwistThatTheHudNames() => Do(() =>
    {
        Fresh();
        Place(Game.playerARROW, 650, 300);
        Step(0.001f);
        Step(0.001f);
        Assert.Empty(Part<PowerUpsSpawner>().PowerUps);
        // Exactly one of the four twist flags must be on. The names array follows the same order,
        // so the index of the true flag picks the text the HUD must show after Draw.
        var twists = new[] { Game.boolInvertDir, Game.boolDelBackg, Game.boolGoFast, Game.boolBounceEvery };
        Assert.Single(twists, true);
        Draw();
        var names = new[] { "INVERT!!!", "DARKNESS!!!", "FASTER FASTER!!!", "EVERYTHING BOUNCES!!!" };
        Assert.Equal(names[Array.IndexOf(twists, true)], Field<Text>(Of<Hud>("hud"), "powerUpText").DisplayedString);
    });

    [Fact]
    public void TheHudShowsAmmoAndHearts() => Do(() =>
    {
        Fresh();
        Hud.ammoWASD = 4;
        Game.HeartWASD = 2;
        Draw();
        Assert.Equal(("Ammo: 4 / 7 ", "Ammo: 7 / 7 "), (Hud.ammoWASDText.DisplayedString, Hud.ammoARROWText.DisplayedString));
        Assert.True(Shows(55, 1005, 255, 0, 255), "the first WASD heart");
        // With HeartWASD at 2, the pixel at x 175, where a third WASD heart would be drawn, must
        // not be magenta.
        Assert.False(Shows(175, 1005, 255, 0, 255), "a third WASD heart");
        Assert.True(Shows(1865, 45, 255, 0, 255), "the third ARROW heart");
    });

    [Fact]
    public void GameOverShowsTheEndScreenAndRestartStartsANewRound() => Do(() =>
    {
        Fresh();
        // Zero hearts for WASD brings up the end screen. The fast twist, ARROW's 2 ammo and the
        // emptied power-up list are set so the restart can be seen putting each one back.
        Game.HeartWASD = 0;
        Game.boolGoFast = true;
        Hud.ammoARROW = 2;
        Part<PowerUpsSpawner>().PowerUps.Clear();
        Step(0.001f);
        Draw();
        Assert.True(Shows(960, 540, 96, 0, 96), "the Cap end screen");
        Xdo("mousemove 300 450 mousedown 1");
        try { Step(0.001f); }
        finally { Xdo("mouseup 1"); }
        Assert.Equal((3, 3), (Game.HeartWASD, Game.HeartARROW));
        Assert.False(Game.boolGoFast);
        Assert.Equal(7, Hud.ammoARROW);
        Assert.Single(Part<PowerUpsSpawner>().PowerUps);
        Draw();
        Assert.True(Shows(960, 540, 200, 200, 200), "the round again");
    });

    [Fact]
    public void TheWindowKeepsSixteenByNineAndClosesOnRequest()
    {
        var program = StartProgram();
        var id = WindowId();
        Xdo($"windowsize {id} 1000 1000");
        // A width of 1000 gives a height of 562, since 1000 × 9 / 16 = 562.5 rounded down. The
        // ratio 1000 / 562 ≈ 1.779 falls inside the asserted range.
        WaitFor(() => Xdo("getwindowgeometry " + id).Contains("x562"), "a 16:9 window");
        var size = Xdo("getwindowgeometry " + id).Split("Geometry: ")[1].Trim().Split('x').Select(float.Parse).ToArray();
        Assert.InRange(size[0] / size[1], 1.77f, 1.78f);
        SendClose(id);
        Assert.True(program.Join(10000), "the close request did not close the window");
    }
}
