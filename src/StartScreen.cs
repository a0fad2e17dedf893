/*
 * Draws the title image. Initialize loads it and must run before Draw, which clears to black first
 * so any area the image does not cover stays black.
 */
using SFML.Graphics;


    internal class StartScreen
    {
        private Texture startTexture;
        private Sprite startSprite;

        public void Initialize()
        {
            startTexture = new Texture(AssetManager.Instance.GetTexture("Start"));
            startSprite = new Sprite(startTexture);
        }

        public void Draw(RenderWindow window)
        {
            window.Clear(Color.Black);
            window.Draw(startSprite);
        }

    }
