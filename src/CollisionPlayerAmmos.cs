/// <summary>
/// Has one method per player. Each skips every pickup while that player's Hud ammo count is at or
/// above Hud.ammoCAP. Otherwise it removes the first ammo whose box overlaps the player's box from
/// the shared list and returns true, and the immediate return keeps the foreach from continuing
/// over the changed list.
/// </summary>
internal static class CollisionPlayerAmmos
{
    public static bool CheckCollisionsWithAmmosWASD(Player player, List<Ammos> ammos)
    {
        foreach (Ammos ammo in ammos)
        {
            if (Hud.ammoWASD < Hud.ammoCAP)
            {
                if (ammo.CollisionBox.Intersects(player.PlayerCollisionBox))
                {
                    ammos.Remove(ammo);
                    return true;
                }
            }
        }
        return false;
    }

    //surcharger avec les ammos ARROW
    public static bool CheckCollisionsWithAmmosARROW(Player player, List<Ammos> ammos)
    {
        foreach (Ammos ammo in ammos)
        {
            if (Hud.ammoARROW < Hud.ammoCAP)
            {
                if (ammo.CollisionBox.Intersects(player.PlayerCollisionBox))
                {
                    ammos.Remove(ammo);
                    return true;
                }
            }
        }
        return false;
    }
}
