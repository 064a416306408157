using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: starts at Boot, turns each typed command into input and frames, and
/// prints a line of what the screen shows after it.
/// </summary>
public static class CHost
{
    /// <summary>
    /// Paced frames keep to Application.targetFrameRate in real time.
    /// </summary>
    public static bool Paced { get; set; }

    public static void Main(string[] args)
    {
        Application.platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.WindowsEditor;
        Paced = true;
        Start();
        Console.WriteLine(Screen());
        string line;

        while((line = Console.ReadLine()) != null)
        {
            if(Run(line))
            {
                Console.WriteLine(Screen());
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    /// <summary>
    /// Loads Boot and runs its frame.
    /// </summary>
    public static void Start()
    {
        EngineHost.Builder = CScenes.Build;
        EngineHost.Load("Boot");
        Frames(1);
    }

    /// <summary>
    /// Runs one command; false when it is not known.
    /// </summary>
    public static bool Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int count = 1;

        if(words.Length == 0 || (words.Length > 1 && !int.TryParse(words[words.Length - 1], out count)))
        {
            return false;
        }

        // The command with its count of words: "left 5" is left2.
        switch(words[0] + words.Length)
        {
            case "left2":
            case "right2":
                Input.Held.Add(words[0]);
                Frames(count);
                Input.Held.Remove(words[0]);
                return true;
            case "wait2":
                Frames(count);
                return true;
            case "tilt3":
                if(!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float tilt))
                {
                    return false;
                }

                Input.acceleration = new Vector3(tilt, 0.0f, 0.0f);
                Frames(count);
                Input.acceleration = new Vector3();
                return true;
            case "fire1":
            case "touch1":
                // A tap on the title screen starts a game; on Gameover it goes back to the title.
                if(EngineHost.Scene == "Title")
                {
                    SceneManager.LoadScene("Game");
                }

                if(EngineHost.Scene == "Gameover")
                {
                    SceneManager.LoadScene("Title");
                }

                if(words[0] == "fire")
                {
                    Input.Pressed.Add("space");
                }
                else
                {
                    Input.Touches.Add(new Touch { phase = TouchPhase.Began });
                }

                Frames(1);
                return true;
        }

        return false;
    }

    /// <summary>
    /// What the screen shows: the score and lives as their sprites show them, the shooter, the
    /// platform and how many objects are live.
    /// </summary>
    public static string Screen()
    {
        string screen = "frame " + EngineHost.Frame + " " + EngineHost.Scene;
        CGame game = CScenes.Game;

        if(game != null)
        {
            return screen + " | score " + Shown(game.Score.Array) + " | lives " + Shown(game.Lives.Array).Count(c => c == 'A')
                + " | shooter " + game.Wolf.PosX + "," + game.Wolf.PosY + (game.Wolf.Dir ? " right" : " left")
                + " | platform " + game.Log.PosY + " rise " + game.Log.Rise
                + " | blocks " + game.IceArray.Array.Count(i => i.Flag) + " shots " + game.FireArray.Array.Count(f => f.Flag)
                + " fruit " + game.FruitArray.Array.Count(f => f.Flag) + " explosions " + game.ExplodeArray.Array.Count(e => e.Flag);
        }

        if(CScenes.Gameover != null)
        {
            return screen + " | your score " + Shown(CScenes.Gameover.YourScore.Array) + " | high score " + Shown(CScenes.Gameover.HighScore.Array);
        }

        return screen;
    }

    /// <summary>
    /// The enabled sprites in order: digits 0 to 9, A for a life, - for a lost life.
    /// </summary>
    public static string Shown(CNumber[] numbers)
    {
        return string.Concat(numbers.Where(n => n.spriteRenderer.enabled).Select(n => "0123456789A-"[Array.IndexOf(n.sprites, n.spriteRenderer.sprite)]));
    }

    private static void Frames(int count)
    {
        for(int n = 0; n < count; n++)
        {
            EngineHost.RunFrame();

            if(Paced && Application.targetFrameRate > 0)
            {
                Thread.Sleep(1000 / Application.targetFrameRate);
            }
        }
    }
}
