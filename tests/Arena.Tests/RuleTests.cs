/*
 * Drives the game through the Harness helpers. Each test calls Fresh, places players or shots,
 * sets Game flags, holds keys and advances time with Step. It then asserts positions, counts, HUD
 * values or a screen pixel. Every test begins with Fresh because all tests share the static state
 * on Game, Hud, ProjectileManager and TerrainCollisionBox. The numbers agree across tests: walking
 * runs at 300 px/s and shots at 400 px/s, and both double when boolGoFast is set.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;
using static Harness;

/// <summary>
/// The rules the jobs rest on: collisions, clamps, refusals, pickups, twists, the end screen and assets.
/// </summary>
public class RuleTests
{
    [Fact]
    public void TerrainPushesAWalkingPlayerBack() => Do(() =>
    {
        Fresh();
        Place(Game.playerWASD, 905, 800); // the hitbox reaches into the box at x 939
        // This zero-length step runs before D is held, so the only movement measured comes from
        // the 0.001 s frame.
        Step(0);
        Hold("d", Keyboard.Key.D);
        Step(0.001f);
        // The 0.3 is 300 px/s over 0.001 s, the same speed the invert and faster tests imply.
        Assert.Equal(903.3f, Game.playerWASD.PlayerSprite.Position.X, 1); // +0.3 walked, -2 pushed
    });

    /// <summary>
    /// The expected values give the clamp range for the sprite position: X stays in 0..1920 and Y
    /// in 0..1040. Each case pushes one axis past one end, for both players.
    /// </summary>
    [Theory]
    [InlineData(false, -5, 650, 0, 650)]
    [InlineData(false, 1925, 650, 1920, 650)]
    [InlineData(false, 700, -5, 700, 0)]
    [InlineData(false, 700, 1050, 700, 1040)]
    [InlineData(true, -5, 650, 0, 650)]
    [InlineData(true, 1925, 650, 1920, 650)]
    [InlineData(true, 700, -5, 700, 0)]
    [InlineData(true, 700, 1050, 700, 1040)]
    public void ScreenEdgesHoldEachPlayerInside(bool arrow, float x, float y, float expectedX, float expectedY) => Do(() =>
    {
        Fresh();
        var player = arrow ? Game.playerARROW : Game.playerWASD;
        Place(player, x, y);
        Step(0.001f);
        Assert.Equal(new Vector2f(expectedX, expectedY), player.PlayerSprite.Position);
    });

    /// <summary>
    /// Facing 1 points right, toward the box at x 939. A shot is refused with 31 px of room and
    /// allowed with 181. Ammo drops by one only when a projectile appears.
    /// </summary>
    [Theory]
    [InlineData(0, 150, 900, 2, false)] // no ammo
    [InlineData(7, 850, 830, 1, false)] // the box at x 939 is 31 px ahead
    [InlineData(7, 700, 830, 1, true)]  // the same box 181 px ahead
    public void AShotNeedsAmmoAndRoomAhead(int ammo, float x, float y, int facing, bool fires) => Do(() =>
    {
        Fresh();
        Hud.ammoWASD = ammo;
        Place(Game.playerWASD, x, y);
        Game.playerWASD.lookingDirection = facing;
        Step(0);
        Hold("space", Keyboard.Key.Space);
        Step(0.01f);
        Assert.Equal(fires ? 1 : 0, ProjectileManager.projectiles.Count);
        Assert.Equal(fires ? ammo - 1 : ammo, Hud.ammoWASD);
    });

    /// <summary>
    /// Screen Y grows downward, so W gives dy -1. With invert set, S acts as up and D as left,
    /// which gives (-1, -1).
    /// </summary>
    [Theory]
    [InlineData(false, "w", Keyboard.Key.W, 1, -1)]
    [InlineData(true, "s", Keyboard.Key.S, -1, -1)] // inverted, down and right fire up-left
    public void TwoWalkKeysFireDiagonally(bool invert, string xKey, Keyboard.Key key, float dx, float dy) => Do(() =>
    {
        Fresh();
        Game.boolInvertDir = invert;
        Hold(xKey, key);
        Hold("d", Keyboard.Key.D);
        Hold("space", Keyboard.Key.Space);
        Step(0.01f);
        Assert.Equal(new Vector2f(dx, dy), Assert.Single(ProjectileManager.projectiles).direction);
    });

    /// <summary>
    /// The box spans 100..200 on both axes. A shot at (80, 150) meets its left side and one at
    /// (150, 80) its top. Only the axis of the side that was hit is negated.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 80, 150, -1, 0)]
    [InlineData(0, 1, 150, 80, 0, -1)]
    [InlineData(1, 1, 80, 150, -1, 1)] // a side hit turns X
    [InlineData(1, 1, 150, 80, 1, -1)] // a top hit turns Y
    public void ShotsReflectOffABox(float dx, float dy, float x, float y, float expectedX, float expectedY) => Do(() =>
    {
        Fresh();
        var shot = new Projectile(new Vector2f(dx, dy), 400, new Vector2f(x, y));
        shot.Initialize();
        // Update(0) sets the sprite at its start without moving it, so the collision check sees
        // the given position.
        shot.Update(0);
        CollisionObstacleProjectile.CheckCollisionsWithProjectile(new List<FloatRect> { new FloatRect(100, 100, 100, 100) }, new List<Projectile> { shot });
        Assert.Equal(new Vector2f(expectedX, expectedY), shot.direction);
    });

    [Fact]
    public void AHitOnWasdCostsWasdAHeart() => Do(() =>
    {
        Fresh();
        // A shot moves right from (150, 900). After two short frames it is gone, WASD drops from 3
        // hearts to 2, and ARROW keeps 3.
        Shot(1, 0, 150, 900);
        Step(0.001f);
        Step(0.001f);
        Assert.Empty(ProjectileManager.projectiles);
        Assert.Equal((2, 3), (Game.HeartWASD, Game.HeartARROW));
    });

    [Fact]
    public void AHitDuringGameOverKeepsTheEndScreen() => Do(() =>
    {
        Fresh();
        // WASD has no hearts left, so the game is already over before the shot lands.
        Game.HeartWASD = 0;
        Shot(1, 0, 150, 900);
        Step(0.001f);
        Step(0.001f);
        Draw();
        Assert.True(Shows(960, 540, 96, 0, 96), "the Cap end screen");
    });

    /// <summary>
    /// Both players stand on the pack that spawned during Step(5). A pack adds one ammo, up to a
    /// cap of 7. WASD is tried first, and a player at the cap leaves the pack to the other.
    /// </summary>
    [Theory]
    [InlineData(7, 3, 7, 4, 0)] // WASD at the cap leaves it to ARROW
    [InlineData(5, 3, 6, 3, 0)] // both below: WASD is checked first
    [InlineData(7, 7, 7, 7, 1)] // both at the cap: the pack stays
    public void BothPlayersShareOnePackBelowTheCap(int wasd, int arrow, int expectedWasd, int expectedArrow, int packsLeft) => Do(() =>
    {
        Fresh();
        var packs = Part<AmmosSpawner>().Ammos;
        Step(5);
        Hud.ammoWASD = wasd;
        Hud.ammoARROW = arrow;
        Place(Game.playerWASD, 1100, 500);
        Place(Game.playerARROW, 1100, 500);
        Step(0.001f);
        Step(0.001f);
        Assert.Equal((expectedWasd, expectedArrow), (Hud.ammoWASD, Hud.ammoARROW));
        Assert.Equal(packsLeft, packs.Count);
    });

    [Fact]
    public void ThePackTimerStartsOverOnceAPackIsTaken() => Do(() =>
    {
        Fresh();
        var packs = Part<AmmosSpawner>().Ammos;
        Step(5);
        Hud.ammoWASD = 6;
        Place(Game.playerWASD, 1100, 500);
        Step(0.001f);
        Step(0.001f);
        Assert.Empty(packs);
        // Nothing has spawned 4.9 s after the pickup, but one pack has at 5.1 s, so the wait is
        // counted from the pickup.
        Step(4.9f);
        Assert.Empty(packs);
        Step(0.2f);
        Assert.Single(packs);
    });

    [Fact]
    public void InvertReversesTheControls() => Do(() =>
    {
        Fresh();
        Game.boolInvertDir = true;
        Hold("d", Keyboard.Key.D);
        Step(0.1f);
        // Walking right for 0.1 s moves the player left instead: 150 - 300 × 0.1 = 120. This test
        // and the faster one together imply the start X of 150.
        Assert.Equal(120, Game.playerWASD.PlayerSprite.Position.X, 1);
    });

    [Fact]
    public void DarknessDropsTheBackgroundAndWhitensTheAmmoText() => Do(() =>
    {
        Fresh();
        Game.boolDelBackg = true;
        Draw();
        // A black centre pixel shows that no background was drawn.
        Assert.True(Shows(960, 540, 0, 0, 0), "no background");
        Assert.Equal(Color.White, Hud.ammoWASDText.FillColor);
        Assert.Equal(Color.White, Hud.ammoARROWText.FillColor);
    });

    [Fact]
    public void FasterDoublesWalkingAndNewShots() => Do(() =>
    {
        Fresh();
        Game.boolGoFast = true;
        Hold("d", Keyboard.Key.D);
        Step(0.1f);
        // 150 + 2 × 300 × 0.1 = 210.
        Assert.Equal(210, Game.playerWASD.PlayerSprite.Position.X, 1);
        var shot = new Projectile(new Vector2f(1, 0), 400, new Vector2f(500, 700));
        shot.Initialize();
        shot.Update(0.1f);
        // The shot covers 2 × 400 × 0.1 = 80 px, going from 500 to 580.
        Assert.Equal(580, shot.projectileSpritePosition.X, 1);
    });

    [Fact]
    public void EverythingBouncesAddsTheBorderWallsOnceAndANewRoundRemovesThem() => Do(() =>
    {
        Fresh();
        Game.boolBounceEvery = true;
        Step(0.001f);
        Step(0.001f);
        // Ten terrain boxes plus four border walls make 14. The second step shows the walls are
        // not added again.
        Assert.Equal(14, TerrainCollisionBox.collisionBoxAll.Count);
        Fresh();
        Assert.Equal(10, TerrainCollisionBox.collisionBoxAll.Count);
    });

    [Fact]
    public void WhenArrowLosesTheTieEndScreenShowsAndExitCloses() => Do(() =>
    {
        Fresh();
        Game.HeartARROW = 0;
        Step(0.001f);
        Draw();
        // The centre pixel colour tells which end screen is drawn. ARROW at zero hearts gives the
        // Tie screen.
        Assert.True(Shows(960, 540, 96, 96, 0), "the Tie end screen");
        Xdo("mousemove 300 650 mousedown 1");
        // A click at (300, 650) is expected to close the window. The finally releases the button
        // even if the step throws, so no later test starts with it held.
        try { Step(0.001f); }
        finally { Xdo("mouseup 1"); }
        Assert.False(Window.IsOpen);
    });

    [Fact]
    public void AssetsLoadOnceAndAMissingFileStoresNothing() => Do(() =>
    {
        Fresh();
        var assets = AssetManager.Instance;
        Assert.Null(assets.GetTexture("never loaded"));
        assets.LoadTexture("Heart", "./Assets/missing.png"); // the name is taken: skipped
        Assert.NotNull(assets.GetTexture("Heart"));
        // Loading a missing file under a new name throws. The following Get shows nothing was
        // stored under that name, and sound buffers follow the same rule.
        Assert.ThrowsAny<Exception>(() => assets.LoadTexture("missing", "./Assets/missing.png"));
        Assert.Null(assets.GetTexture("missing"));
        Assert.ThrowsAny<Exception>(() => assets.LoadSoundBuffer("missing", "./Assets/missing.wav"));
        Assert.Null(assets.GetSoundBuffer("missing"));
    });
}
