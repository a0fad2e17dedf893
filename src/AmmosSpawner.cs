/*
 * Spawns one Ammos only after the list has been empty for five seconds. The list is exposed so
 * that collision code can remove items that are picked up, and Update and Draw pass through to
 * each item.
 */
using SFML.Graphics;

internal class AmmosSpawner : GameObject
{
    private List<Ammos> ammos = new List<Ammos>();
    private const float spawnInterval = 5f;
    private float timeSinceLastSpawn = 0f;

    public List<Ammos> Ammos
    {
        get
        {
            // Renvoyer la liste des Ammos
            return ammos;
        }
    }

    public override void Update(float deltaTime)
    {
        if (ammos.Count == 0)
        {
            // Incrémenter le temps écoulé depuis le dernier spawn
            timeSinceLastSpawn += deltaTime;
            // The timer only runs while the list is empty, so at 60 frames per second about 300
            // frames pass after a pickup before the next spawn.
            if (timeSinceLastSpawn >= spawnInterval)
            {
                Ammos newAmmos = new Ammos();
                ammos.Add(newAmmos);
                timeSinceLastSpawn = 0f;
            }
        }
        foreach (Ammos ammo in ammos)
        {
            ammo.Update(deltaTime);
        }
    }

    public override void Initialize()
    {

    }
    public override void Draw(RenderWindow window)
    {
        foreach (Ammos ammo in ammos)
        {
            ammo.Draw(window);
        }

    }

}
