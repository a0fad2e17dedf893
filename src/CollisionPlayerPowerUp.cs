/*
 * Removes the first power-up touching the player from the given list and returns true, or returns
 * false when none touches. Returning right after Remove stops the loop over the changed list.
 */
using System.Collections.Generic;

internal static class CollisionPlayerPowerUp
{
    public static bool CheckCollisionsWithPowerUps(Player player, List<PowerUps> powerUps)
    {
        foreach (PowerUps powerUp in powerUps)
        {
            if (powerUp.CollisionBox.Intersects(player.PlayerCollisionBox))
            {
                powerUps.Remove(powerUp);
                return true;
            }
        }
        return false; // pas encore traité
    }
}
