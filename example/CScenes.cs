/*
 * Builds the objects for whichever scene EngineHost.Load names, and records the ones the host and
 * the tests read back. Each call first forgets the previous scene's references. It then creates
 * that scene's components and links them by hand, as a scene file would. The Game scene gets one
 * shared sound manager whose clips print their field names. Repeated pieces come from prefab
 * objects filled with blank sprites through reflection. Awake runs only after Build returns,
 * because Load calls it after the builder, so every field set here is in place by then.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene by name as the scene would hold it. Art is blank sprites, and each sound
/// clip is named after its CSoundManager field.
/// </summary>
public static class CScenes
{
    /// <summary>
    /// Non-null only after the Game scene was built; CHost.Screen uses it to choose the game line.
    /// </summary>
    public static CGame Game { get; private set; }
    public static CGameover Gameover { get; private set; }
    /// <summary>
    /// Eight flake behaviours, four of each kind, in every scene but Boot.
    /// </summary>
    public static List<MonoBehaviour> Flakes { get; } = new List<MonoBehaviour>();

    public static void Build(string scene)
    {
        // Cleared on every load, so after a scene change only the new scene's objects are
        // reachable, and Screen falls back to the bare frame line.
        Game = null;
        Gameover = null;
        Flakes.Clear();

        if(scene == "Boot")
        {
            Add<CUnity>();
            Add<CFrameRate>();
        }

        if(scene == "Game")
        {
            BuildGame();
        }

        if(scene == "Gameover")
        {
            CScore yourScore = Score(true);
            CScore highScore = Score(true);
            // CGameover is added before its scores are assigned, which is fine because its Awake
            // runs only once the whole build is done.
            Gameover = Add<CGameover>();
            Gameover.YourScore = yourScore;
            Gameover.HighScore = highScore;
        }

        if(scene != "Boot")
        {
            for(int n = 0; n < 4; n++)
            {
                Flakes.Add(Add<CFlake1>());
                Flakes.Add(Add<CFlake2>());
            }
        }
    }

    private static void BuildGame()
    {
        GameObject sound = new GameObject();
        CSoundManager soundManager = sound.AddComponent<CSoundManager>();
        soundManager.audioSource = sound.AddComponent<AudioSource>();

        // Every public AudioClip field gets a clip named after itself, so PlayOneShot prints lines
        // such as SoundFire that the tests count.
        foreach(FieldInfo field in typeof(CSoundManager).GetFields())
        {
            if(field.FieldType == typeof(AudioClip))
            {
                field.SetValue(soundManager, new AudioClip { name = field.Name });
            }
        }

        // The shooter is a scene object with four sprites, not a prefab, so it joins the frame
        // loop at once.
        CWolf wolf = Sprited<CWolf>(false, 4);
        CLog log = Add<CLog>();
        log.Wolf = wolf;

        CExplodeArray explodeArray = Add<CExplodeArray>();
        // Prefabs stay out of the frame loop; only copies made by Object.Instantiate join the
        // scene.
        explodeArray.Explode = Sprited<CExplode>(true, 16);

        CFruitArray fruitArray = Add<CFruitArray>();
        fruitArray.Fruit = Sprited<CFruit>(true, 6);
        fruitArray.Log = log;
        fruitArray.SoundManager = soundManager;

        CIceArray iceArray = Add<CIceArray>();
        iceArray.Ice = Sprited<CIce>(true, 16);
        iceArray.Log = log;
        iceArray.FruitArray = fruitArray;
        iceArray.SoundManager = soundManager;

        CFireArray fireArray = Add<CFireArray>();
        fireArray.Fire = Sprited<CFire>(true, 16);
        fireArray.FruitArray = fruitArray;
        fireArray.IceArray = iceArray;
        fireArray.ExplodeArray = explodeArray;
        fireArray.Log = log;
        fireArray.SoundManager = soundManager;

        // The in-game score is not centred; both Gameover scores pass true.
        CScore score = Score(false);
        CLives lives = Add<CLives>();
        lives.Number = Sprited<CNumber>(true, 12);

        Game = Add<CGame>();
        Game.Score = score;
        Game.Lives = lives;
        Game.Log = log;
        Game.Wolf = wolf;
        Game.FruitArray = fruitArray;
        Game.FireArray = fireArray;
        Game.IceArray = iceArray;
        Game.ExplodeArray = explodeArray;
        Game.SoundManager = soundManager;
    }

    private static T Add<T>() where T : Component
    {
        return new GameObject().AddComponent<T>();
    }

    /// <summary>
    /// Twelve sprites, one for each character in Shown's table "0123456789A-".
    /// </summary>
    private static CScore Score(bool centre)
    {
        CScore score = Add<CScore>();
        score.Number = Sprited<CNumber>(true, 12);
        score.Centre = centre;
        return score;
    }

    /// <summary>
    /// An object with a SpriteRenderer and the component, holding as many blank sprites as the
    /// component indexes; a prefab stays out of the scene.
    /// </summary>
    private static T Sprited<T>(bool prefab, int sprites) where T : Component
    {
        // Prefab is set in the initializer, before any AddComponent, because AddComponent checks
        // it at that moment to decide whether a behaviour joins.
        GameObject gameObject = new GameObject { Prefab = prefab };
        SpriteRenderer spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
        T component = gameObject.AddComponent<T>();
        // Each sprite is its own instance, so Array.IndexOf in CHost.Shown can tell which one is
        // shown.
        Sprite[] blank = new Sprite[sprites];

        for(int n = 0; n < sprites; n++)
        {
            blank[n] = new Sprite();
        }

        // T must declare public fields named spriteRenderer and sprites; otherwise GetField
        // returns null and the call throws.
        typeof(T).GetField("spriteRenderer").SetValue(component, spriteRenderer);
        typeof(T).GetField("sprites").SetValue(component, blank);
        return component;
    }
}
