/*
 * Draws the heads-up display each frame: ammo counters and heart rows for the two players, plus a
 * banner for whichever power-up flags on Game are set. Ammo counts are static so other classes can
 * change them directly. Initialize must run before Draw, because it creates the font, sprite and
 * text objects that Draw uses. Heart counts are not kept between frames; the caller passes them in
 * on every Draw.
 */
using SFML.Graphics;
using SFML.System;

public class Hud
{
    /// <summary>
    /// Shared ammo counts that ProjectileManager decrements on each shot; the counters show them
    /// against ammoCAP.
    /// </summary>
    public static int ammoARROW = 7;
    public static int ammoWASD = 7;
    public static int ammoCAP = 7;
    SFML.Graphics.Font font;
    public static Text ammoWASDText;
    public static Text ammoARROWText;
    Text powerUpText;



    Texture heartTexture;
    Sprite heartSprite;



    Texture endscreenTieTexture;
    Sprite endscreenTieSprite;
    Texture endscreenCapTexture;
    Sprite endscreenCapSprite;
    int heartARROW;
    int heartWASD;

    public void Initialize()


    {

        font = AssetManager.Instance.GetFont("font");
        heartTexture = new Texture(AssetManager.Instance.GetTexture("Heart"));
        heartSprite = new Sprite(heartTexture);
        // Hearts are drawn at one third of the texture's size.
        heartSprite.Scale /= 3;

        endscreenTieTexture = new Texture(AssetManager.Instance.GetTexture("EndscreenTie"));
        endscreenTieSprite = new Sprite(endscreenTieTexture);
        endscreenCapTexture = new Texture(AssetManager.Instance.GetTexture("EndscreenCap"));
        endscreenCapSprite = new Sprite(endscreenCapTexture);


        ammoWASDText = new Text("", font, 30);
        ammoWASDText.Position = new SFML.System.Vector2f(30, Game.windowHeight - 60);
        ammoWASDText.FillColor = SFML.Graphics.Color.Black;

        ammoARROWText = new Text("", font, 30);
        ammoARROWText.Position = new Vector2f(Game.windowWidth - 200, 60);
        ammoARROWText.FillColor = SFML.Graphics.Color.Black;

        powerUpText = new Text("", font, 60);
        powerUpText.Position = new SFML.System.Vector2f(10, 10);
        powerUpText.FillColor = SFML.Graphics.Color.Red;

    }
    public void Draw(RenderWindow window, int HeartARROW, int HeartWASD)
    {
        heartARROW = HeartARROW;
        heartWASD = HeartWASD;


        // Each heart sits 60 pixels to the right of the previous one, so three WASD hearts land at
        // x 30, 90 and 150 on the bottom-left row.
        float heartOffsetX = 60;
        Vector2f heartARROWPosition = new Vector2f(Game.windowWidth - 200, 20);
        Vector2f heartWASDPosition = new Vector2f(30, Game.windowHeight - 100);


        ammoARROWText.DisplayedString = $"Ammo: {ammoARROW} / {ammoCAP} ";
        window.Draw(ammoARROWText);


        ammoWASDText.DisplayedString = $"Ammo: {ammoWASD} / {ammoCAP} ";
        window.Draw(ammoWASDText);


        for (int i = 0; i < heartWASD; i++)
        {
            Vector2f heartPosition = heartWASDPosition + new Vector2f(i * heartOffsetX, 0);
            // One sprite is reused for every heart; it is moved before each draw, so nothing
            // carries over between iterations.
            heartSprite.Position = heartPosition;
            window.Draw(heartSprite);
        }

        for (int i = 0; i < heartARROW; i++)
        {
            Vector2f heartPosition = heartARROWPosition + new Vector2f(i * heartOffsetX, 0);
            heartSprite.Position = heartPosition;
            window.Draw(heartSprite);
        }

        // All banners share one Text at (10, 10). When several flags are on, each one sets its
        // string and draws in the same spot, so the texts overlap.
        if (Game.boolInvertDir == true)
        {
            powerUpText.DisplayedString = "INVERT!!!";
            window.Draw(powerUpText);
        }

        if (Game.boolDelBackg == true)
        {
            powerUpText.DisplayedString = "DARKNESS!!!";
            // Game.ResetGame, which ends the darkness, turns the ammo text back to black.
            ammoARROWText.FillColor = SFML.Graphics.Color.White;
            ammoWASDText.FillColor = SFML.Graphics.Color.White;
            window.Draw(powerUpText);
        }

        if (Game.boolGoFast == true)
        {
            powerUpText.DisplayedString = "FASTER FASTER!!!";
            window.Draw(powerUpText);
        }

        if (Game.boolBounceEvery == true)
        {
            powerUpText.DisplayedString = "EVERYTHING BOUNCES!!!";
            window.Draw(powerUpText);
        }

    }

}
