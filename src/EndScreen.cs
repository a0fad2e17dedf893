/*
 * Holds the two end-of-game images and draws one of them, picked by the remaining WASD heart
 * count. Both textures are loaded once in the constructor, so an instance can be drawn every frame
 * without loading anything again.
 */
using SFML.Graphics;

public class EndScreen
{
    readonly Texture endscreenTieTexture;
    readonly Sprite endscreenTieSprite;
    readonly Texture endscreenCapTexture;
    readonly Sprite endscreenCapSprite;
    public EndScreen()
    {
        endscreenTieTexture = new Texture(AssetManager.Instance.GetTexture("EndscreenTie"));
        endscreenTieSprite = new Sprite(endscreenTieTexture);
        endscreenCapTexture = new Texture(AssetManager.Instance.GetTexture("EndscreenCap"));
        endscreenCapSprite = new Sprite(endscreenCapTexture);
    }
    public void Draw(RenderWindow window, int HeartWASD)
    {
        // Zero or fewer WASD hearts shows the Cap image; any other count shows Tie.
        if (HeartWASD <= 0)
        {
            window.Draw(endscreenCapSprite);
        }
        else
        {
            window.Draw(endscreenTieSprite);
        }

    }
}
