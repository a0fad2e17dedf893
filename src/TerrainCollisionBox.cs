/*
 * Holds the static list of solid rectangles that other code tests against. Initialize fills it
 * with fixed obstacles. The bounce power-up adds four 10-pixel border strips once, and its reset
 * removes the last four entries, so those strips must still be at the end of the list.
 */
using SFML.Graphics;
using System.Collections.Generic;

public class TerrainCollisionBox : GameObject
{

    public static List<FloatRect> collisionBoxAll;
    /// <summary>
    /// Stops the border strips from being added a second time until the reset runs.
    /// </summary>
    private static bool canPowerUpActivate = true;

    public override void Initialize()
    {
        collisionBoxAll = new List<FloatRect>
        {
            new FloatRect(440, 183, 110, 440),
            new FloatRect(741, 297, 146, 137),
             new FloatRect(1073, 236, 144, 130),
             new FloatRect(1304, 17, 250, 100),
             new FloatRect(1553, 251, 37, 154),
             new FloatRect(938, 545, 580, 30),
             new FloatRect(939, 723, 60, 221),
             new FloatRect(329, 773, 291, 103),
             new FloatRect(1345, 795, 112, 285),
             new FloatRect(360, 0, 600, 84)
          };
    }
    public override void Update(float deltatime)
    {
    }
    public static void ChangeTerrainePowerUp() 
        {
        if (canPowerUpActivate == true && collisionBoxAll != null)
        { 
            collisionBoxAll.Add(new FloatRect(0, 0, Game.windowWidth, 10));
            collisionBoxAll.Add(new FloatRect(0, 0, 10, Game.windowHeight));
            // The right and bottom strips start at the window size and so lie just outside the
            // visible area, while the top and left strips lie inside it.
            collisionBoxAll.Add(new FloatRect(Game.windowWidth, 0, 10, Game.windowHeight));
            collisionBoxAll.Add(new FloatRect(0, Game.windowHeight, Game.windowWidth, 10));
            canPowerUpActivate = false;
        }
    }

    public static void ChangeTerrainePowerUpReset()
    {

        if (Game.boolBounceEvery == true)
        {
            // Removal happens only while Game.boolBounceEvery is still true, so this has to be
            // called before that flag is cleared.
            collisionBoxAll?.RemoveRange(collisionBoxAll.Count - 4, 4);
            canPowerUpActivate = true;
        }
    }

    public override void Draw(RenderWindow window)
    {

    }
}
