/*
 * A single power-up pickup placed at the fixed point (650, 300), with an axis-aligned collision
 * box sized to its scaled sprite. The box is computed once at spawn and Update does nothing, so
 * the pickup never moves.
 */
using SFML.Graphics;
using SFML.System;

class PowerUps : GameObject
{
    private Texture powerUpsTexture;
    private Sprite powerUpsSprite;
    private FloatRect collisionBox;
    public FloatRect CollisionBox => collisionBox;

    public override void Initialize()
    {
        powerUpsTexture = new Texture(AssetManager.Instance.GetTexture("PowerUp"));
        powerUpsSprite = new Sprite(powerUpsTexture);

        SpawnPowerUps();
    }
    public void SpawnPowerUps()
    {

        powerUpsSprite.Position = new Vector2f(650f, 300f);
        // Centring the origin makes the position the middle of the sprite, and the box below
        // relies on that.
        powerUpsSprite.Origin = new Vector2f(powerUpsSprite.TextureRect.Width / 2f, powerUpsSprite.TextureRect.Height / 2f);
        powerUpsSprite.Scale /= 8f;
        // The left edge is X minus half the scaled width: a 400-pixel texture at scale 1/8 is 50
        // wide, so the box runs from 625 to 675.
        collisionBox = new FloatRect(
        powerUpsSprite.Position.X - powerUpsSprite.TextureRect.Width * powerUpsSprite.Scale.X + powerUpsSprite.TextureRect.Width * powerUpsSprite.Scale.X / 2,
        powerUpsSprite.Position.Y - powerUpsSprite.TextureRect.Height * powerUpsSprite.Scale.Y + powerUpsSprite.TextureRect.Height * powerUpsSprite.Scale.Y / 2,
        powerUpsSprite.TextureRect.Width * powerUpsSprite.Scale.X,
        powerUpsSprite.TextureRect.Height * powerUpsSprite.Scale.Y
      );
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(powerUpsSprite);

    }


    public override void Update(float deltaTime)
    {

    }
}
