/*
 * A pickup that stays in one place. The constructor copies the "Ammos" texture from AssetManager,
 * places the sprite at a fixed point and computes its collision box once. Update is empty, so the
 * box never moves, and callers read it through CollisionBox.
 */
using SFML.Graphics;
using SFML.System;

internal class Ammos : GameObject
{
    private Texture ammosTexture;
    private Sprite ammosSprite;
    private FloatRect collisionBox;
    public FloatRect CollisionBox
    {
        get { return collisionBox; }
    }

    public Ammos()
    {
        ammosTexture = new Texture(AssetManager.Instance.GetTexture("Ammos"));
        ammosSprite = new Sprite(ammosTexture);
        ammosSprite.Scale = new Vector2f(2, 2);

        SpawnAmmos();
    }

    void SpawnAmmos()
    {
        ammosSprite.Position = new Vector2f(1100, 500);
        ammosSprite.Origin = new Vector2f(ammosSprite.TextureRect.Width / 2f, ammosSprite.TextureRect.Height / 2f);
        // The scale goes from 2 to 2/15, about 0.133, so the sprite and the box both use that
        // factor.
        ammosSprite.Scale /= 15;
        // Left and top reduce to the position minus half the scaled size, which matches the
        // centred origin. For example, a texture 300 wide gives a width of 40 and a left edge of
        // 1080.
        collisionBox = new FloatRect(ammosSprite.Position.X - ammosSprite.TextureRect.Width * ammosSprite.Scale.X + ammosSprite.TextureRect.Width * ammosSprite.Scale.X / 2,
            ammosSprite.Position.Y - ammosSprite.TextureRect.Height * ammosSprite.Scale.Y + ammosSprite.TextureRect.Height * ammosSprite.Scale.Y / 2,
            ammosSprite.TextureRect.Width * ammosSprite.Scale.X,
            ammosSprite.TextureRect.Height * ammosSprite.Scale.Y);
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(ammosSprite);
    }

    public override void Update(float deltaTime)
    {


    }

    public override void Initialize()
    {

    }
}
