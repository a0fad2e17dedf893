/*
 * Reports which screen edge the sprite position has crossed, checking left, right, up and down in
 * that order so that only the first match is returned; null means the sprite is inside. The bottom
 * limit is windowHeight minus 40, which is 1040 for 1080.
 */
using SFML.Graphics;
using SFML.System;

internal static class CollisionPlayerScreenEdge
{
    public static string? CollisionPlayerScreenEdges(Player player)
    {
        if (player.PlayerSprite.Position.X < 0)
        {
            return "left";
        }
        else if (player.PlayerSprite.Position.X > Game.windowWidth)
        {
            return "right";
        }
        else if (player.PlayerSprite.Position.Y < 0)
        {
            return "up";
        }
        else if
            (player.PlayerSprite.Position.Y > (Game.windowHeight - 40))
        {
            return "down";
        }
        else
        {
            return null;
        }
    }
}
