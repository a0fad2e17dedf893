using SFML.Graphics;

/// <summary>
/// Supertype abstraite de tous objets participants au jeu. Cela permettra 
/// d'avoir une abstraction des mécanismes de Update et de Draw
/// </summary>
public abstract class GameObject: Transformable
{
   

    // déclaration des méthodes abstraites à chaque frame
    public abstract void Initialize();
    /// <summary>
    /// Game calls Update on every object, then Draw, each frame in list order. Initialize is called
    /// once from Game.Initialize.
    /// </summary>
    public abstract void Update(float deltatime);
    public abstract void Draw (RenderWindow window);
}
