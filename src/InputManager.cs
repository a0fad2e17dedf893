using SFML.Graphics;
using SFML.Window;
using System.Collections.Generic;

/// <summary>
/// Classe de gestion du clavier, alimentée par les événements de la fenêtre.
/// </summary>
public class InputManager
{
    private static InputManager instance; // Instance unique de la classe InputManager
    private readonly HashSet<Keyboard.Key> keysPressed; // Touches tenues enfoncées
    private readonly HashSet<Keyboard.Key> keysUp; // Touches relâchées depuis le dernier Update

    /// <summary>
    /// Constructeur privé pour empêcher la création d'instances externes.
    /// </summary>
    private InputManager()
    {
        keysPressed = new HashSet<Keyboard.Key>();
        keysUp = new HashSet<Keyboard.Key>();
    }

    /// <summary>
    /// Propriété pour accéder à l'instance unique d'InputManager.
    /// </summary>
    public static InputManager Instance
    {
        get
        {
            if (instance == null)
                instance = new InputManager();
            return instance;
        }
    }

    /// <summary>
    /// The events fire from DispatchEvents, at the top of each frame.
    /// </summary>
    public void Initialize(RenderWindow window)
    {
        window.KeyPressed += (sender, e) => keysPressed.Add(e.Code);
        window.KeyReleased += (sender, e) =>
        {
            keysPressed.Remove(e.Code);
            keysUp.Add(e.Code);
        };
    }

    /// <summary>
    /// Vrai tant que la touche est tenue.
    /// </summary>
    public bool GetKeyPressed(Keyboard.Key key)
    {
        return keysPressed.Contains(key);
    }

    /// <summary>
    /// Vrai pour une touche relâchée depuis le dernier Update.
    /// </summary>
    public bool GetKeyUp(Keyboard.Key key)
    {
        return keysUp.Contains(key);
    }

    /// <summary>
    /// Called at the end of Game.Update: the released keys are forgotten.
    /// </summary>
    public void Update(float deltaTime)
    {
        keysUp.Clear();
    }
}
