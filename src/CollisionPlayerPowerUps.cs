/*
 * On the first power-up touching the player, plays the equip sound, removes the power-up from the
 * shared list, sets one of four static effect flags chosen at random, and returns true. With no
 * contact it returns false.
 */
using System;
using System.Collections.Generic;

internal static class CollisionPlayerPowerUps
{
    public static bool boolInvertDir = false;
    public static bool boolDelBackg = false;
    public static bool boolGoFast = false;
    public static bool boolBounceEvery = false;

    public static bool CheckCollisionsWithPowerUps(Player player, List<PowerUps> powerUps)
    {
        Random random = new Random();

        foreach (PowerUps powerUp in powerUps)
        {
            if (powerUp.CollisionBox.Intersects(player.PlayerCollisionBox))
            {
                Game.equipSound.Play(); //sound
                powerUps.Remove(powerUp);
                // The upper bound of Next is exclusive, so the value is 1 to 4 and every case can
                // be reached.
                int selectedNumber = random.Next(1, 5);

                switch (selectedNumber)
                {
                    case 1:
                        boolInvertDir = true;
                        break;
                    case 2:
                        boolDelBackg = true;
                        break;
                    case 3:
                        boolGoFast = true;
                        break;
                    case 4:
                        boolBounceEvery = true;
                        // si le power up est 4 le terrain devient le booléen bounceevery
                        break;
                }
                // This reads the flag rather than the roll, and this method never clears it, so
                // after one bounce roll every later pickup also changes the terrain.
                if(boolBounceEvery == true)
                {
                    TerrainCollisionBox.ChangeTerrainePowerUp(); 
                }
                return true;
            }
        }

        return false; // pas encore traité
    }
}
