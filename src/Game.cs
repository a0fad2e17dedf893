using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System;
using System.Collections.Generic;
using System.Threading;
using Font = SFML.Graphics.Font;

/// <summary>
/// Owns the window and the main loop, and exposes static state (players, hearts, sounds, flags)
/// read by the collision classes.
/// </summary>
public class Game
{
    private readonly RenderWindow window;
    /// <summary>
    /// 1920x1080 serves as the world size. The edge clamps, the initial view and the resize aspect
    /// ratio all read these.
    /// </summary>
    public static uint windowHeight = 1080;
    public static uint windowWidth = 1920;

    public static ProjectileManager projectileM = null;
    public static Sound equipSound; // son qui se déclenche quand un power up est équiper

    /// <summary>
    /// Each hit takes exactly one heart, so reaching 0 for either player ends the round. Hits still
    /// count during game over, so a count below 0 keeps it over.
    /// </summary>
    private bool IsGameOver => HeartARROW <= 0 || HeartWASD <= 0;
    //GameObject
    public List<GameObject> gameObjects = new List<GameObject>();
    private Sprite bgSprite;
    private Texture bgTexture;
    private AmmosSpawner ammoSpawner;
    PowerUpsSpawner powerUpSpawner;
    private TerrainCollisionBox terrain;
    private Hud hud;
    private StartScreen startScreen;
    private EndScreen endScreen;
    public static int HeartWASD = 3;
    public static int HeartARROW = 3;
    public static Sound bounceSound;
    /// <summary>
    /// PowerUps bools
    /// </summary>
    public static bool boolInvertDir = false;
    public static bool boolDelBackg = false;
    public static bool boolGoFast = false;
    public static bool boolBounceEvery = false;

    // Déclarer un tableau pour stocker les images des frames
    private Image[] frames;

    // Random
    private Random random = new Random();

    //Players
    public static Player playerWASD = null;
    public static Player playerARROW = null;

    //musique
    private Music backgroundMusic;

    //Le rectangle du bouton start 

    public RectangleShape startRect;
    public RectangleShape exitRect;
    public RectangleShape exitEndRect;
    public RectangleShape resetRect;

    public Game()
    {
        window = new RenderWindow(new VideoMode(windowWidth, windowHeight), "Clutch this", Styles.Fullscreen);

        // Abonnez-vous à l'événement Closed
        window.Closed += OnWindowClose;
        // Abonnement à l'événement Resize
        window.Resized += OnWindowResized;
    }

    private void Initialize()
    {
        InputManager.Instance.Initialize(window);
        // Chargement des assets avec des appels confortables
        AssetManager assetManager = AssetManager.Instance;


        // The view is centred on half the window and is the window's size, so one world unit
        // starts as one pixel. Clicks go through MapPixelToCoords, so the button rectangles stay
        // in world units.
        View view = new View(new Vector2f(window.Size.X / 2, window.Size.Y / 2), (Vector2f)window.Size);
        window.SetView(view);

        // Chargement des textures
        assetManager.LoadTexture("playerARROW", "./Assets/PlayerCap.png");
        assetManager.LoadTexture("background", "./Assets/backcoffee.png");
        assetManager.LoadTexture("playerWASD", "./Assets/PlayerTie.png");
        assetManager.LoadTexture("Projectile", "./Assets/projectiledrawn.png");
        assetManager.LoadTexture("Heart", "./Assets/heartdrawn.png");
        assetManager.LoadTexture("Start", "./Assets/StartScreen.jpg");
        assetManager.LoadTexture("PowerUp", "./Assets/PowerUpIcon.png");
        assetManager.LoadTexture("Ammos", "./Assets/AmmoPackSprite.png"); //ladybug Icon
        assetManager.LoadTexture("EndscreenTie", "./Assets/EndScreenTie.jpg");
        assetManager.LoadTexture("EndscreenCap", "./Assets/EndScreenCap.jpg");

        //son
        assetManager.LoadSoundBuffer("deathSound", "./Assets/death.wav");
        assetManager.LoadSoundBuffer("bounce", "./Assets/bounce.wav");
        assetManager.LoadSoundBuffer("Projectile_sound", "./Assets/projectile_sound.wav");
        assetManager.LoadSoundBuffer("Equip", "./Assets/equip.wav");
        // Chargement des polices
        assetManager.LoadFont("font", "./Assets/DejaVuSans.ttf");
        // Chargement de la musique
        assetManager.LoadMusic("Background_music", "./Assets/background_rock.ogg");

        // Chargement du rectangle transparent
        startRect = new RectangleShape(new Vector2f(283, 108));
        startRect.Position = new Vector2f(177, 400);
        exitRect = new RectangleShape(new Vector2f(266, 102));
        exitRect.Position = new Vector2f(168, 602);
        resetRect = new RectangleShape(new Vector2f(318, 135));
        resetRect.Position = new Vector2f(173, 404);
        exitEndRect = new RectangleShape(new Vector2f(266, 102));
        exitEndRect.Position = new Vector2f(168, 602);
        // Charger les images de la séquence
        frames = new Image[47];
        for (int i = 0; i < frames.Length; i++)
        {
            string filename;
            if (i < 10)
            {
                filename = $"Assets/Frames/frame_0{i}_delay-0.13s.png";
            }
            else
            {
                filename = $"Assets/Frames/frame_{i}_delay-0.13s.png";
            }
            frames[i] = new Image(filename);
        }
        // Chargement de la musique

        //initialisation backgsound
        backgroundMusic = assetManager.GetMusic("Background_music");
        // Volume runs from 0 to 100. Loop keeps the track going until Draw stops it at game over.
        backgroundMusic.Volume = 10f;
        backgroundMusic.Loop = true;


        //Equip sound
        equipSound = new Sound(AssetManager.Instance.GetSoundBuffer("Equip"));
        //background texture initialized
        bgTexture = new Texture(assetManager.GetTexture("background"));
        bgSprite = new Sprite(bgTexture);
        //Initialize the bounce sound
        bounceSound = new Sound(AssetManager.Instance.GetSoundBuffer("bounce"));
        // The bounce can fire many times per frame, hence the low volume.
        bounceSound.Volume = 5;

        //initialized il ne faut pas oublier 
        hud = new Hud();
        hud.Initialize();
        //Initialized
        startScreen = new StartScreen();
        startScreen.Initialize();

        //Initialized
        endScreen = new EndScreen();

        //AmmosSpawner
        ammoSpawner = new AmmosSpawner();
        //PowerUp
        powerUpSpawner = new PowerUpsSpawner();
        //terrain
        terrain = new TerrainCollisionBox();
        //prepare an empty List of projectile
        projectileM = new ProjectileManager();

        // The start positions here differ from those ResetPosition uses for ARROW (1750 here, 1800
        // there).
        playerWASD = new Player(Keyboard.Key.W, Keyboard.Key.S, Keyboard.Key.A, Keyboard.Key.D, Keyboard.Key.Space, 150, 900, "playerWASD");
        playerARROW = new Player(Keyboard.Key.Up, Keyboard.Key.Down, Keyboard.Key.Left, Keyboard.Key.Right, Keyboard.Key.Enter, 1750, 150, "playerARROW");


        // List order sets Update and Draw order, so the players are drawn last, above terrain and
        // projectiles.
        gameObjects.Add(ammoSpawner);
        gameObjects.Add(powerUpSpawner);
        gameObjects.Add(terrain);
        gameObjects.Add(projectileM);
        gameObjects.Add(playerWASD);
        gameObjects.Add(playerARROW);

        // Each object is initialized once here. ResetGame re-runs only the power-up spawner.
        foreach (var gameObject in gameObjects)
        {
            gameObject.Initialize();
        }

    }

    public void Run()
    {
        // Called from Run rather than the constructor, after the window and its event handlers
        // exist.
        Initialize();

        Clock clock = new Clock();

        bool startScreenDisplayed = false;
        //Variable pour que play frame ne s'execute qu'une fois
        bool checkplayframes = false;
        //check if the scene has played for the first time

        while (window.IsOpen)
        {
            float deltaTime = clock.Restart().AsSeconds();

            HandleEvents();

            // Update is skipped until the start button is hit, so spawn timers and collisions do
            // not run behind the start screen.
            if (startScreenDisplayed)
            {
                Update(deltaTime);

                Draw();

            }
            else
            {
                // Afficher l'écran d'accueil
                startScreen.Draw(window);
                // Mouse state is polled, not taken from events, so holding the button on start or
                // exit acts on the first frame it is over the rectangle.
                window.Display();

                // Vérifier si un clic s'est produit pour fermer l'écran d'accueil et lancer le jeu
                if (Mouse.IsButtonPressed(Mouse.Button.Left))
                {
                    // Récupérer les coordonnées relatives de la souris par rapport à la fenêtre
                    Vector2i relativeMousePosition = Mouse.GetPosition(window);

                    // Convertir les coordonnées relatives en coordonnées du monde 2D
                    Vector2f mappedMousePosition = window.MapPixelToCoords(relativeMousePosition);

                    // Vérifier si les coordonnées du monde 2D se trouvent dans l'espace délimité par le rectangle transparent
                    if (startRect.GetGlobalBounds().Contains(mappedMousePosition.X, mappedMousePosition.Y))
                    {
                        // Afficher les frames ici
                        PlayFrames(window);
                        // The animation blocked the loop for about 1.9 s, which the first round
                        // frame must not count.
                        clock.Restart();

                        //start the scene
                        checkplayframes = true;

                        //Music if plsaying 
                        backgroundMusic?.Play();

                        // Fermer l'écran d'accueil et commencer le jeu
                        startScreenDisplayed = true;
                    }
                    else if (exitRect.GetGlobalBounds().Contains(mappedMousePosition.X, mappedMousePosition.Y))
                    {
                        // Fermer la fenêtre
                        window.Close();
                    }
                }
            }

            // ne jouer qu'une fois au début du jeu 
            if (checkplayframes)
            {
                // Runs once, right after the intro animation, to leave the background on screen.
                // From the next frame on, Draw takes over.
                checkplayframes = false;
                window.Clear();
                window.Draw(bgSprite);
                window.Display();
            }


        }
    }

    private void Update(float deltaTime)
    {
        // Only the end-screen buttons are added here. The rest of Update keeps running during game
        // over.
        if (IsGameOver)
        {
            if (Mouse.IsButtonPressed(Mouse.Button.Left))
            {
                // Récupérer les coordonnées relatives de la souris par rapport à la fenêtre
                Vector2i relativeMousePosition = Mouse.GetPosition(window);

                // Convertir les coordonnées relatives en coordonnées du monde 2D
                Vector2f mappedMousePosition = window.MapPixelToCoords(relativeMousePosition);

                // Vérifier si les coordonnées du monde 2D se trouvent dans l'espace délimité par le rectangle transparent
                if (resetRect.GetGlobalBounds().Contains(mappedMousePosition.X, mappedMousePosition.Y))
                {
                    // Hearts return to 3, so IsGameOver is false from the next frame.
                    ResetGame();
                }
                if(exitEndRect.GetGlobalBounds().Contains(mappedMousePosition.X, mappedMousePosition.Y))
                {
                    window.Close();
                }
            }
        }

        // Collision Obstacle Projectiles
        CollisionObstacleProjectile.CheckCollisionsWithProjectile(TerrainCollisionBox.collisionBoxAll, projectileM.Projectiles);

        //Player Ammos
        //Ammos pour les WASD
        if (CollisionPlayerAmmos.CheckCollisionsWithAmmosWASD(playerWASD, ammoSpawner.Ammos))
        {
            // The collision check only passes below ammoCAP, so after this increment the count is
            // at most ammoCAP.
            Hud.ammoWASD++;
            equipSound.Play();
        }

        //Ammos pour les ARROW
        if (CollisionPlayerAmmos.CheckCollisionsWithAmmosARROW(playerARROW, ammoSpawner.Ammos))
        {
            // WASD is checked first on the shared list, so if both touch the pack, WASD gets it.
            Hud.ammoARROW++;
            equipSound.Play();
        }

        // Player PowerUps colision
        // Vérifier les collisions avec les powerUps des joueurs WASD et ARROW
        if (CollisionPlayerPowerUp.CheckCollisionsWithPowerUps(playerWASD, powerUpSpawner.PowerUps) || CollisionPlayerPowerUp.CheckCollisionsWithPowerUps(playerARROW, powerUpSpawner.PowerUps))
        {
            // The || short-circuits. When WASD picks one up, ARROW is not checked this frame, so
            // at most one power-up is taken per frame.
            equipSound.Play(); // jouer le son quand un power up est équiper
            //random sur les bool
            int selectedNumber = random.Next(1, 5);

            // Next(1, 5) excludes 5, so each of the four flags has a one-in-four chance.
            switch (selectedNumber)
            {
                case 1:
                    boolInvertDir = true;
                    break;
                case 2:
                    boolDelBackg = true;
                    break;
                case 3:
                    boolGoFast = true;
                    break;
                case 4:
                    boolBounceEvery = true;
                    break;
            }
        }

        // Vérifier les collisions avec le projectile du joueur au WASD
        if (CollisionPlayerProjectile.CheckCollisionsWithProjectile(playerWASD, projectileM.Projectiles))
        {
            //Supprimer le projectile de la liste une fois le calcul des collisions réalisées
            projectileM.Projectiles.Clear();
            // The list is already empty when ARROW is checked below, so at most one player loses a
            // heart per frame.
            projectileM.PlaySound();
            // Resets both players and both ammo counts, not only the player who was hit.
            ResetPosition();
            HeartWASD--;
        }

        // Vérifier les collisions avec le projectile du joueur à l'ARROW
        if (CollisionPlayerProjectile.CheckCollisionsWithProjectile(playerARROW, projectileM.Projectiles))
        {
            //Supprimer le projectile de la liste une fois le calcul des collisions réalisées
            projectileM.Projectiles.Clear();
            projectileM.PlaySound();
            ResetPosition();
            HeartARROW--;
        }

        // collision screen edges
        // Vérifier les collisions avec les bords de l'écran du WASD
        string WasdScreenEdge = CollisionPlayerScreenEdge.CollisionPlayerScreenEdges(playerWASD);

        // Each clamp puts the player exactly on the threshold the edge test uses (0, windowWidth,
        // windowHeight - 40), so the test does not fire again while the player stands there.
        switch (WasdScreenEdge)
        {
            case "left":
                playerWASD.PlayerSprite.Position = new Vector2f(0, playerWASD.PlayerSprite.Position.Y);
                break;
            case "right":
                playerWASD.PlayerSprite.Position = new Vector2f(windowWidth, playerWASD.PlayerSprite.Position.Y);
                break;
            case "up":
                playerWASD.PlayerSprite.Position = new Vector2f(playerWASD.PlayerSprite.Position.X, 0);
                break;
            case "down":
                playerWASD.PlayerSprite.Position = new Vector2f(playerWASD.PlayerSprite.Position.X, windowHeight - 40); //hauteur sprite
                break;
        }

        // Vérifier les collisions avec les bords de l'écran de l'ARROW
        string ARROWScreenEdge = CollisionPlayerScreenEdge.CollisionPlayerScreenEdges(playerARROW);

        switch (ARROWScreenEdge)
        {
            case "left":
                playerARROW.PlayerSprite.Position = new Vector2f(0, playerARROW.PlayerSprite.Position.Y);
                break;
            case "right":
                playerARROW.PlayerSprite.Position = new Vector2f(windowWidth, playerARROW.PlayerSprite.Position.Y);
                break;
            case "up":
                playerARROW.PlayerSprite.Position = new Vector2f(playerARROW.PlayerSprite.Position.X, 0);
                break;
            case "down":
                playerARROW.PlayerSprite.Position = new Vector2f(playerARROW.PlayerSprite.Position.X, windowHeight - 40); //hauteur sprite
                break;
        }
        // While the flag stays true, the terrain change is applied every frame, not only at
        // pickup.
        if (boolBounceEvery == true)
        {
            TerrainCollisionBox.ChangeTerrainePowerUp();
        }

        // foreach du gameObject pour tout update
        foreach (var gameObject in gameObjects)
        {
            gameObject.Update(deltaTime);
        }

        InputManager.Instance.Update(deltaTime);
    }

    private void Draw()
    {
        // Clear
        window.Clear(Color.Black);
        // Dessiner le background sauf si boolDelBackg == true
        if (boolDelBackg == false)
        {
            window.Draw(bgSprite);
        }
        // Dessiner chaque element 
        foreach (var gameObject in gameObjects)
        {
            gameObject.Draw(window);
                      
        }
        // Drawn after the objects so it sits on top. The arguments go ARROW first, then WASD.
        hud.Draw(window, HeartARROW, HeartWASD);
      
        // Game Over
        if (IsGameOver)
        {
            //Stop the sound when the script get into GameOver
            backgroundMusic.Stop();
            endScreen.Draw(window, HeartWASD);
        }

        // display 
        window.Display();
    }

    private void HandleEvents()
    {
        window.DispatchEvents();
    }

    private void OnWindowResized(object? sender, SizeEventArgs e)
    {
        // 1920 / 1080 ≈ 1.778. A 1000x1000 resize gives a width of 1777, which is wider than 1000,
        // so the result is 1000x562.
        float sizeAspect = (float)windowWidth / windowHeight; // On récupère le format 16/9 par la taille de la résolution
        int newWidth = (int)(e.Height * sizeAspect);
        int newHeight = (int)e.Height;

        if (newWidth > e.Width) // Si la nouvelle hauteur dépasse. On régule de sorte qu'il y ai proportionnalité
        {
            newWidth = (int)e.Width;
            newHeight = (int)(newWidth / sizeAspect);
        }

        window.Size = new Vector2u((uint)newWidth, (uint)newHeight);
    }

    private void OnWindowClose(object? sender, EventArgs e)
    {
        // Fermer la fenêtre lorsque l'événement Closed est déclenché
        window.Close();
    }

    /// <summary>
    /// Restores terrain, flags, hearts, power-ups and music for a new round. The ammo pack list is
    /// left as it is.
    /// </summary>
    void ResetGame()
    {
        //rétabli la position des joueurs au sprite heights

        ResetPosition();
        //App reset each start
        TerrainCollisionBox.ChangeTerrainePowerUpReset();

        boolInvertDir = false;
        boolBounceEvery = false;
        boolGoFast = false;
        boolDelBackg = false;

        HeartARROW = 3;
        HeartWASD = 3;

        // Clears the list first so Initialize starts from an empty set.
        powerUpSpawner.PowerUps.Clear();
        powerUpSpawner.Initialize();
        backgroundMusic.Play();
        Hud.ammoARROWText.FillColor = Color.Black;
        Hud.ammoWASDText.FillColor = Color.Black;
    }

    /// <summary>
    /// Puts both players back at their start spots with 7 ammo each and a fixed idle facing.
    /// </summary>
    public void ResetPosition()
    {
        playerARROW.PlayerSprite.Position = new Vector2f(1800, 150);
        Hud.ammoARROW = Hud.ammoCAP;
        playerARROW.currentAnimation = AnimationPlayer.DownIdle;
        playerARROW.lookingDirection = 4;
        playerWASD.PlayerSprite.Position = new Vector2f(150, 900);
        Hud.ammoWASD = Hud.ammoCAP;
        playerWASD.currentAnimation = AnimationPlayer.UpIdle;
        playerWASD.lookingDirection = 2;
    }

    /// <summary>
    /// FUNCTION : ANIMATION START SCREEN
    /// </summary>
    /// <param name="window"></param>
    /// 
    private void PlayFrames(RenderWindow window)
    {
        // Blocks the main loop, advancing one frame every 0.04 s. All 47 steps take about 1.9 s.
        int currentFrame = 0;
        Clock clock = new Clock();
        while (currentFrame < frames.Length && window.IsOpen)
        {
            // Keeps the window responsive. A close request sets IsOpen false and ends the loop
            // early.
            window.DispatchEvents(); // Permettre à la fenêtre de traiter les événements
            if (clock.ElapsedTime.AsSeconds() >= 0.04f)
            {
                clock.Restart();
                using Texture frameTexture = new Texture(frames[currentFrame]);
                Sprite sprite = new Sprite(frameTexture);
                sprite.Position = new Vector2f(0, 0);
                window.Clear();
                window.Draw(bgSprite);
                window.Draw(sprite);
                window.Display();
                currentFrame++;
            }
            else
            {
                // Avoids spinning the CPU between the 0.04 s ticks.
                Thread.Sleep(1); // Pause de 1 milliseconde entre chaque vérification
            }
        }
    }
}
