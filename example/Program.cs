// The project's start: plays the engine's part for the level scene. It builds the scene as the
// engine would load it, runs frames through the Unity stand-in and reads one command a line from
// standard input (see README), printing what a player would see after each.
using System;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

GameManager game = LevelScene.Load(args.Length > 0 ? args[0] : "L1");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (word.FirstOrDefault())
    {
        case "wait": LevelScene.Wait(float.Parse(word[1])); break;
        case "esc": LevelScene.Press(KeyCode.Escape); break;
        case "click":
            MethodInfo button = typeof(GameManager).GetMethod(word[1], Type.EmptyTypes);
            if (button == null) Console.WriteLine("no button " + word[1]);
            else button.Invoke(game, null);
            break;
        case "flag":
            // The rider reaches the next flag.
            game.arrow.s++;
            game.lvlup = true;
            break;
        case "uv":
            var uvs = new Vector2[4];
            HouseUVs.setUV(0, uvs, int.Parse(word[1]), Enum.Parse<HouseUVs.type>(word[2]), word.Contains("reverse"), !word.Contains("flat"));
            Console.WriteLine(string.Join(" ", uvs));
            break;
        case "tri":
            var tri = new int[6];
            HouseUVs.setTri(0, 0, tri, word.Contains("invert"));
            Console.WriteLine(string.Join(" ", tri));
            break;
        default: Console.WriteLine("unknown command: " + line); continue;
    }
    if (Application.requested != null)
    {
        Console.WriteLine("scene requested: " + Application.requested);
        if (!Application.requested.Equals(Application.loadedLevel))
        {
            // Not a scene of this project: the run ends here.
            var done = Enumerable.Range(1, 10).Select(i => "Level " + i).Where(MadLevelProfile.IsCompleted);
            Console.WriteLine("completed: " + string.Join(", ", done));
            return;
        }
        game = LevelScene.Load(MadLevel.arguments);
    }
    Console.WriteLine(LevelScene.Show(game));
}

// The level scene, build index 1, as the engine loads and runs it.
public static class LevelScene
{
    public const float Frame = 0.02f;

    // Loads the scene for a level (L1 to L10) as the level select does, and runs its first frame.
    public static GameManager Load(string level)
    {
        MadLevel.arguments = level;
        MadLevel.currentLevelName = "Level " + level.Substring(1);
        Engine.LoadScene(1);
        var game = new GameManager
        {
            playcanvas = Off(), tscanvas = Off(), pausecanvas = Off(), failedcanvas = Off(), successcanvas = Off(),
            scoreText = new Text(), TimeText = new Text(), lives = new Text(), Targettext = new Text(),
            level = Many(10, i => Off()),
            locations = Many(10, i => new GameObject { transform = { position = new Vector3(100 * i + 100, 0, 50 * i) } }),
            flag = Many(30, i => Off()),
            MotorBike = new GameObject(),
            arrow = new lookAt(),
        };
        Engine.Step(Frame);
        return game;
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame) Engine.Step(Frame);
    }

    // Holds a key down for one frame.
    public static void Press(KeyCode key)
    {
        Input.held.Add(key);
        Engine.Step(Frame);
        Input.held.Remove(key);
    }

    public static string Show(GameManager game)
    {
        var panels = new[] { ("play", game.playcanvas), ("hud", game.tscanvas), ("pause", game.pausecanvas), ("failed", game.failedcanvas), ("success", game.successcanvas) };
        return $"score{game.scoreText.text} | time{game.TimeText.text} | lives{game.lives.text} | target{game.Targettext.text}"
            + $" | timeScale {Time.timeScale} | panels: {string.Join(" ", panels.Where(p => p.Item2.activeSelf).Select(p => p.Item1))}"
            + $" | flags: {string.Join(" ", FlagsOn(game))}"
            + $" | bike {game.MotorBike.transform.position} turn {game.MotorBike.transform.eulerAngles}";
    }

    public static int[] FlagsOn(GameManager game) => Enumerable.Range(0, game.flag.Length).Where(i => game.flag[i].activeSelf).ToArray();

    static GameObject Off()
    {
        var gameObject = new GameObject();
        gameObject.SetActive(false);
        return gameObject;
    }

    static GameObject[] Many(int count, Func<int, GameObject> make) => Enumerable.Range(0, count).Select(make).ToArray();
}
