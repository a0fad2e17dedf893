/*
 * Turns key presses into shots and keeps every live projectile moving. Space fires for the WASD
 * player and Enter for the ARROW player, each shot costing one Hud ammo. All projectiles in the
 * shared static list are then updated, and those off screen are dropped. Draw renders the same
 * list, and PlaySound plays the death sound for other code to trigger.
 */
using SFML.Graphics;
using SFML.Window;
using SFML.System;
using System.Collections.Generic;
using SFML.Audio;

public class ProjectileManager : GameObject
{


    public static List<Projectile> projectiles = new List<Projectile>();
    Sound projectile_sound;
    Sound deathSound;

    /// <summary>
    /// Latch flags that are set when a shot fires and cleared only when the key is released, so
    /// holding a key fires just once.
    /// </summary>
    private bool isShootingWASD;
    private bool isShootingARROW;
    private readonly int distance_threshold = 50;

    public List<Projectile> Projectiles
    {
        get => projectiles;
        set => projectiles = value;
    }
    public override void Initialize()
    {
        projectile_sound = new Sound(AssetManager.Instance.GetSoundBuffer("Projectile_sound"));
        deathSound = new Sound(AssetManager.Instance.GetSoundBuffer("deathSound"));
        projectile_sound.Volume = 10f;

    }


    public override void Update(float deltaTime)
    {
        
        if (InputManager.Instance.GetKeyPressed(Keyboard.Key.Space))
        {

            if (!isShootingWASD)
            {
                // A shot needs ammo left and the player at least distance_threshold (50) from
                // terrain in its facing direction. If either fails, the latch stays clear and the
                // next frame with the key down tries again.
                if (Hud.ammoWASD > 0 && !Game.playerWASD.IsPlayerTooCloseToCollisionBox(Game.playerWASD.PlayerSprite.Position, Game.playerWASD.GetPlayerDirection(), distance_threshold))
                {
                    Hud.ammoWASD--;

                    Game.playerWASD.Shoot();
                    projectile_sound.Play();
                    isShootingWASD = true;
                }
            }
        }
        else
        {
            isShootingWASD = false;
        }

        if (InputManager.Instance.GetKeyPressed(Keyboard.Key.Enter))
        {

            if (!isShootingARROW)
            {
                if (Hud.ammoARROW > 0 && !Game.playerARROW.IsPlayerTooCloseToCollisionBox(Game.playerARROW.PlayerSprite.Position, Game.playerARROW.GetPlayerDirection(), distance_threshold))
                {
                    Hud.ammoARROW--;

                    Game.playerARROW.Shoot();
                    projectile_sound.Play();
                    isShootingARROW = true;
                }
            }
        }

        else
        {
            isShootingARROW = false;
        }


        foreach (var projectile in projectiles)
        {
            projectile.Update(deltaTime);
        }

        if (projectiles.Count > 0)
        {
            for (int i = 0; i < projectiles.Count; i++)
            {
                // A projectile is kept only while its position lies within 0 to windowWidth and 0
                // to windowHeight, edges included.
                if (projectiles[i].projectileSpritePosition.X < 0 || projectiles[i].projectileSpritePosition.X > Game.windowWidth ||
                projectiles[i].projectileSpritePosition.Y < 0 || projectiles[i].projectileSpritePosition.Y > Game.windowHeight)
                {
                    projectiles.Remove(projectiles[i]);
                }
            }
        }
    }

    public override void Draw(RenderWindow window)
    {
        foreach (var projectile in projectiles)
        {
            projectile.Draw(window);
        }

    }

    public void PlaySound()
    {
        deathSound?.Play();
    }

}
