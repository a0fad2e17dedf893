/*
 * Bounces projectiles off obstacle rectangles. Whenever a projectile's box intersects a rectangle,
 * it flips components of that projectile's direction in place and plays Game.bounceSound. Every
 * pair of projectile and rectangle is tested, so a projectile touching two rectangles is flipped
 * twice in one call.
 */
using SFML.Graphics;
using SFML.System;

internal static class CollisionObstacleProjectile
{
    public static bool CheckCollisionsWithProjectile(List<FloatRect> collisionBoxAll, List<Projectile> projectiles)
    {
        if (collisionBoxAll == null || projectiles == null) return false; // ou gérer l'erreur comme il convient

        foreach (Projectile projectile in projectiles)
        {
            foreach (FloatRect collisionbox in collisionBoxAll)
            {
                if (projectile.CollisionBox.Intersects(collisionbox))
                {

                    float absX = Math.Abs(projectile.direction.X);
                    float absY = Math.Abs(projectile.direction.Y);

                    // Vérifie d'abord si les deux sont à 1
                    if (absX == 1f && absY == 1f)
                    {
                        // For a diagonal move, a left edge outside the box's horizontal span
                        // counts as a side hit, so X flips; otherwise Y flips. For example, a left
                        // edge at 95 against a box starting at 100 flips X.
                        if (projectile.CollisionBox.Left < collisionbox.Left || projectile.CollisionBox.Left > collisionbox.Left + collisionbox.Width)
                        {
                            projectile.direction.X = -projectile.direction.X;
                        }
                        else
                        {
                            projectile.direction.Y = -projectile.direction.Y;
                        }
                    }
                    // Inverse la direction X si Y est 0
                    else if (absY == 0f)
                    {
                        projectile.direction.X = -projectile.direction.X;
                    }
                    // Inverse la direction Y si X est 0
                    else if (absX == 0f)
                    {
                        projectile.direction.Y = -projectile.direction.Y;
                    }
                    // The sound plays even when the direction fits none of the three cases and
                    // stays unchanged.
                    Game.bounceSound.Play(); //son de rebond,
                }
            }
        }
        // The result is always false, so callers only see the effect through the changed
        // directions.
        return false;
    }
}
