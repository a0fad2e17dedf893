/*
 * A moving, animated shot. The constructor fixes speed and direction, and Initialize cuts the
 * sprite to one frame of a six-column sheet. Each Update then moves the shot, picks rotation and
 * mirroring from its direction, advances the frame and rebuilds the collision box. Initialize must
 * run before Update or Draw.
 */
using SFML.Graphics;
using SFML.System;

public class Projectile : GameObject

{
    private float animationSpeed = 10f;
    /// <summary>
    /// Update compares this for exact equality against eight unit and diagonal vectors. Any other
    /// value still moves the sprite but leaves its rotation and scale as they were.
    /// </summary>
    public Vector2f direction;
    private float projectileSize = 0.1f;
    private float speed;
    private Sprite projectileSprite;
    private const int PROJECTILE_TILING_X = 6;
    private const int PROJECTILE_TILING_Y = 1;
    private float animationTime;
    private Vector2f emitterPosition;
    private int[] animationFrameCounts;
    private AnimationProjectile currentAnimation;
    private FloatRect collisionBox;
    public FloatRect CollisionBox => collisionBox;
    public Vector2f projectileSpritePosition => projectileSprite.Position;
    public Projectile(Vector2f _direction, float _speed, Vector2f _emitterPosition)
    {
        // Speed is fixed at construction, so only shots created while the fast power-up is on
        // travel at double speed.
        if (Game.boolGoFast == true)
        {
            speed = _speed * 2;
        }
        else 
        {
            speed = _speed;
        }
        direction = _direction;
        emitterPosition = _emitterPosition;
    }

    public override void Initialize()
    {
        Texture projectileTexture = AssetManager.Instance.GetTexture("Projectile");
        projectileSprite = new Sprite(projectileTexture);
        projectileSprite.Scale = new SFML.System.Vector2f(projectileSize, projectileSize);
        projectileSprite.Origin = new Vector2f(projectileSprite.TextureRect.Width / 20f, projectileSprite.TextureRect.Height / 2f);
        // emitterPosition also serves as the current position, and Update advances it.
        projectileSprite.Position = emitterPosition;

        // A single row of six frames: the only animation's slot holds the frame count that
        // Update's modulo uses.
        animationFrameCounts = new int[1];
        animationFrameCounts[(int)AnimationProjectile.IdleDown] = PROJECTILE_TILING_X;

        // Shrinks the texture rectangle to one frame: a sixth of the sheet's width and its full
        // height. Update later slides this rectangle across the sheet.
        projectileSprite.TextureRect = new IntRect(0, 0,
        (int)(projectileTexture.Size.X / PROJECTILE_TILING_X),
        (int)(projectileTexture.Size.Y / PROJECTILE_TILING_Y));
        projectileSprite.Scale *= 2;
    }

    public override void Update(float deltaTime)
    {
        // Movement is direction times speed times elapsed seconds. Diagonals such as (1, 1) are
        // not normalized, so they move at full speed on both axes.
        emitterPosition += direction * speed * deltaTime;
        projectileSprite.Position = emitterPosition;
        animationTime += animationSpeed * deltaTime;

        if (direction == new Vector2f(0, 1))
        {
            projectileSprite.Scale = new SFML.System.Vector2f(projectileSize, projectileSize);
            projectileSprite.Rotation = 90;
            currentAnimation = AnimationProjectile.IdleDown;
        }
        if (direction == new Vector2f(1, 0))
        {
            projectileSprite.Scale = new SFML.System.Vector2f(projectileSize, projectileSize);
            currentAnimation = AnimationProjectile.IdleDown;
        }
        if (direction == new Vector2f(0, -1))
        {
            projectileSprite.Scale = new SFML.System.Vector2f(projectileSize, projectileSize);
            projectileSprite.Rotation = -90;
            currentAnimation = AnimationProjectile.IdleDown;
        }
        if (direction == new Vector2f(-1, 0))
        {
            // A negative X scale mirrors the sprite for leftward shots. The diagonal cases combine
            // that mirroring with a 45-degree rotation.
            projectileSprite.Scale = new SFML.System.Vector2f(-projectileSize, projectileSize);
            currentAnimation = AnimationProjectile.IdleDown;
        }
        if (direction == new Vector2f(1, 1))
        {
            projectileSprite.Scale = new SFML.System.Vector2f(projectileSize, projectileSize);
            projectileSprite.Rotation = 45;
            currentAnimation = AnimationProjectile.IdleDown;
        }
        if (direction == new Vector2f(-1, -1))
        {
            projectileSprite.Scale = new SFML.System.Vector2f(-projectileSize, projectileSize);
            projectileSprite.Rotation = 45;
            currentAnimation = AnimationProjectile.IdleDown;
        }
        if (direction == new Vector2f(1, -1))
        {
            projectileSprite.Scale = new SFML.System.Vector2f(projectileSize, projectileSize);
            projectileSprite.Rotation = -45;
            currentAnimation = AnimationProjectile.IdleDown;
        }
        if (direction == new Vector2f(-1, 1))
        {
            projectileSprite.Scale = new SFML.System.Vector2f(-projectileSize, projectileSize);
            projectileSprite.Rotation = -45;
            currentAnimation = AnimationProjectile.IdleDown;
        }
        // The cast applies before %, so the frame is the whole part of animationTime modulo six.
        // At speed 10, after 0.35 seconds animationTime is 3.5, which gives frame 3, so x is three
        // frame widths.
        int x = (int)animationTime % animationFrameCounts[(int)currentAnimation] * projectileSprite.TextureRect.Width;
        int y = (int)currentAnimation * projectileSprite.TextureRect.Height;
        projectileSprite.TextureRect = new IntRect(x, y, projectileSprite.TextureRect.Width, projectileSprite.TextureRect.Height);
        // The box starts half the scaled frame size before the position on each axis. When the
        // sprite is mirrored, the scaled width, and so the rectangle's width, is negative.
        collisionBox = new FloatRect(
        projectileSprite.Position.X - projectileSprite.TextureRect.Width * projectileSprite.Scale.X + projectileSprite.TextureRect.Width * projectileSprite.Scale.X / 2,
        projectileSprite.Position.Y - projectileSprite.TextureRect.Height * projectileSprite.Scale.Y + projectileSprite.TextureRect.Height * projectileSprite.Scale.Y / 2,
        projectileSprite.TextureRect.Width * projectileSprite.Scale.X,
        projectileSprite.TextureRect.Height * projectileSprite.Scale.Y
      );

    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(projectileSprite);
    }
}
