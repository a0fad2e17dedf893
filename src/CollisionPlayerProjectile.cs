/*
 * Reports whether any projectile overlaps the player's box. It scans the whole list without
 * stopping early and changes nothing, leaving removal to the caller.
 */
using SFML.Graphics;
using SFML.System;

internal static class CollisionPlayerProjectile
{
    public static bool CheckCollisionsWithProjectile(Player player, List<Projectile> projectiles)
    {
        bool result = false;

        foreach (Projectile projectile in projectiles)
        {
            if (projectile.CollisionBox.Intersects(player.PlayerCollisionBox))
            {
                result = true;
            }
        }
        return result;
    }
}
