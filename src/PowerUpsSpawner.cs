/*
 * Creates one initialized power-up in Initialize and draws every power-up in its list. The list is
 * exposed so other code can read it, and Update does nothing.
 */
using SFML.Graphics;
using SFML.System;
using System.Collections.Generic;

class PowerUpsSpawner : GameObject

{
    private List<PowerUps> powerUps = new List<PowerUps>();
    public List<PowerUps> PowerUps => powerUps;
    public override void Initialize()
    {
        var powerUp = new PowerUps();
        powerUp.Initialize();
        powerUps.Add(powerUp);
    }
    public override void Draw(RenderWindow window)
    {
        foreach (var powerup in powerUps)
        {
            powerup.Draw(window);
        }

    }


    public override void Update(float deltaTime)
    {

    }

}
