using SFML.Audio;
using SFML.Graphics;
using System.Collections.Generic;

/// <summary>
/// Classe de gestion des actifs (assets) du jeu.
/// </summary>
public class AssetManager
{
    /// <summary>
    /// Created on the first access of Instance. Every caller shares the same dictionaries.
    /// </summary>
    private static AssetManager instance; // Instance unique de la classe AssetManager
    private readonly Dictionary<string, Texture> textures; // Dictionnaire pour stocker les textures chargées
    private readonly Dictionary<string, SoundBuffer> sounds; // Dictionnaire pour stocker les sons chargés
    private readonly Dictionary<string, Music> bgmusic; // Dictionnaire pour stocker la bgmusic chargée
    private readonly Dictionary<string, Font> fonts; // Dictionnaire pour stocker les polices chargées

    /// <summary>
    /// Constructeur privé pour empêcher la création d'instances externes.
    /// </summary>
    private AssetManager()
    {
        textures = new Dictionary<string, Texture>();
        bgmusic = new Dictionary<string, Music>();
        sounds = new Dictionary<string, SoundBuffer>();
        fonts = new Dictionary<string, Font>();
    }

    /// <summary>
    /// Propriété pour accéder à l'instance unique d'AssetManager.
    /// </summary>
    public static AssetManager Instance
    {
        get
        {
            if (instance == null)
                instance = new AssetManager();
            return instance;
        }
    }

    /// <summary>
    /// Charge une texture à partir du chemin spécifié.
    /// </summary>
    /// <param name="name">Le nom à donner à la texture chargée.</param>
    /// <param name="filename">Le chemin de la texture à charger.</param>
    public void LoadTexture(string name, string filename)
    {
        // A name that is already present is skipped, so a second load under that name keeps the
        // first file. SFML throws if the file cannot be loaded, and nothing is stored.
        if (!textures.ContainsKey(name))
        {
            Texture texture = new Texture(filename);
            textures.Add(name, texture);
        }
    }

    /// <summary>
    /// Obtient une texture chargée par son nom.
    /// </summary>
    /// <param name="name">Le nom de la texture à obtenir.</param>
    /// <returns>La texture correspondante, ou null si elle n'est pas chargée.</returns>
    public Texture GetTexture(string name)
    {
        // Returns null for names never loaded, so lookups must come after the matching Load call.
        if (textures.ContainsKey(name))
            return textures[name];
        else
            return null;
    }

    /// <summary>
    /// Charge un Music à partir du chemin spécifié.
    /// </summary>
    /// <param name="name">Le nom à donner au Music chargé.</param>
    /// <param name="filename">Le chemin du Music à charger.</param>
    public void LoadMusic(string name, string filename)
    {
        // SFML Music streams from its file, so the file has to stay readable while it plays.
        if (!bgmusic.ContainsKey(name))
        {
            Music music = new Music(filename);
            bgmusic.Add(name, music);
        }
    }

    /// <summary>
    /// Obtient un son chargé par son nom.
    /// </summary>
    /// <param name="name">Le nom du son à obtenir.</param>
    /// <returns>Le son correspondant, ou null s'il n'est pas chargé.</returns>
    public Music GetMusic(string name)
    {
        // Always returns the same Music instance, so Play or Stop from any holder affects all of
        // them.
        if (bgmusic.ContainsKey(name))
            return bgmusic[name];
        else
            return null;
    }

    /// <summary>
    /// Charge un SoundBuffer à partir du chemin spécifié.
    /// </summary>
    /// <param name="name">Le nom à donner au SoundBuffer chargé.</param>
    /// <param name="filename">Le chemin du SoundBuffer à charger.</param>
    public void LoadSoundBuffer(string name, string filename)
    {
        // Loaded once. Each Sound built from it shares this buffer.
        if (!sounds.ContainsKey(name))
        {
            SoundBuffer soundBuffer = new SoundBuffer(filename);
            sounds.Add(name, soundBuffer);
        }
    }

    /// <summary>
    /// Obtient un son chargé par son nom.
    /// </summary>
    /// <param name="name">Le nom du son à obtenir.</param>
    /// <returns>Le son correspondant, ou null s'il n'est pas chargé.</returns>
    public SoundBuffer GetSoundBuffer(string name)
    {
        if (sounds.ContainsKey(name))
            return sounds[name];
        else
            return null;
    }

    /// <summary>
    /// Charge une police à partir du chemin spécifié.
    /// </summary>
    /// <param name="name">Le nom à donner à la police chargée.</param>
    /// <param name="filename">Le chemin de la police à charger.</param>
    public void LoadFont(string name, string filename)
    {
        if (!fonts.ContainsKey(name))
        {
            Font font = new Font(filename);
            fonts.Add(name, font);
        }
    }

    /// <summary>
    /// Obtient une police chargée par son nom.
    /// </summary>
    /// <param name="name">Le nom de la police à obtenir.</param>
    /// <returns>La police correspondante, ou null si elle n'est pas chargée.</returns>
    public Font GetFont(string name)
    {
        // Null if the font was never loaded or has another name.
        if (fonts.ContainsKey(name))
            return fonts[name];
        else
            return null;
    }
}
