//the example: does Unity's part for the game, building its scenes as the scene files would,
//running frames, and turning typed commands into the keyboard, clicks and contacts
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Program
{
    /// <summary>
    /// Clickable names of the current scene, each with its button and the action a click runs.
    /// </summary>
    static Dictionary<string, (Button button, Action click)> buttons = new Dictionary<string, (Button, Action)>();

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        bool quit = false;
        // Quit only sets this flag, which stops the rest of a command's frames and the reading of
        // further lines.
        Application.quitting = () => quit = true;
        SceneManager.sceneLoaded = Build;
        // LoadScene only records the name; the Frame after it builds the menu through Build and
        // runs Start before the first screen.
        SceneManager.LoadScene("Menu");
        Engine.Frame();
        Show(output);
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            // The first word is the command and the rest, spaces included, is a name or a frame
            // count: "wait 160" gives wait and "160".
            string[] words = line.Trim().Split(' ', 2);
            string name = words.Length > 1 ? words[1] : "";
            // A rest that is no number leaves frames at 0, so left, right or wait without a
            // positive count is unknown.
            int.TryParse(name, out int frames);
            GameObject ball = GameObject.Find("Ball");
            GameObject other = GameObject.Find(name);
            if (words[0] == "click" && buttons.ContainsKey(name))
            {
                // A disabled button takes the click without acting, yet a frame still runs and a
                // screen is printed.
                if (buttons[name].button.interactable)
                {
                    buttons[name].click();
                }
                // One frame lets a scene change asked for by the click load, and lets its new
                // behaviours start, before the screen is shown.
                frames = 1;
            }
            else if ((words[0] == "left" || words[0] == "right" || words[0] == "wait") && frames > 0)
            {
                // The axis holds for every frame of the command; wait sets 0, letting the game run
                // untouched.
                Input.horizontal = words[0] == "left" ? -1 : words[0] == "right" ? 1 : 0;
            }
            else if (words[0] == "hit" && ball != null && other != null)
            {
                // Both bodies hear of the contact, each with the other as Collision2D.gameObject.
                ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
                other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ball });
                frames = 1;
            }
            else if (words[0] == "enter" && ball != null && other?.GetComponent<Collider2D>() != null)
            {
                ball.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                frames = 1;
            }
            else
            {
                output.WriteLine("unknown command or name: " + line);
                continue;
            }
            for (int i = 0; i < frames && !quit; i++)
            {
                Engine.Frame();
            }
            // Released afterwards so a held direction never leaks into a later click or hit.
            Input.horizontal = 0;
            Show(output);
        }
    }

    //what the screen shows
    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Texts come in scene order, roots as created with children after their parent, so FUNDS
        // leads in the Game scene.
        output.WriteLine("texts: " + string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text)));
        output.WriteLine("disabled: " + string.Join(", ", Object.FindObjectsOfType<Button>().Where(b => !b.interactable).Select(b => b.gameObject.name)));
        if (GameObject.Find("GameManager") == null)
        {
            return;
        }
        output.WriteLine("bricks: " + string.Join(", ", Object.FindObjectsOfType<Brick>().Select(b => b.points)));
        // The prefab was taken out of the scene, so only copies named Explosion are listed.
        output.WriteLine("explosions: " + string.Join(", ", GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "Explosion").Select(Position)));
        foreach (SpriteRenderer shown in Object.FindObjectsOfType<SpriteRenderer>())
        {
            output.WriteLine(shown.gameObject.name + ": " + Position(shown.gameObject) + " " + shown.sprite.name);
        }
    }

    static string Position(GameObject shown)
    {
        return $"({shown.transform.position.x:F2}, {shown.transform.position.y:F2})";
    }

    //the scenes' contents, as the scene files hold them
    static void Build(Scene scene)
    {
        buttons.Clear();
        // Menu gets Play, any other scene but Game (the tests reach WinScreen) gets Menu, and both
        // get Quit.
        if (scene.name != "Game")
        {
            if (scene.name == "Menu")
            {
                SceneButton("Play", "Game");
            }
            else
            {
                SceneButton("Menu", "Menu");
            }
            Click("Quit", new GameObject("Exit").AddComponent<ExitGame>().quitGame);
            return;
        }
        // Creation order sets the order of Start and Update calls and of the on-screen texts, so
        // GameManager and Funds come first.
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.gameObject.AddComponent<AudioSource>();
        gm.fundsText = Label("Funds");
        // Layouts worth 5, 10, 15 and 20, 25 points stay outside the scene; only a copy of the
        // first is placed now.
        gm.layouts = new[] { Layout(5, 10, 15), Layout(20, 25) };
        Object.Instantiate(gm.layouts[0]);
        gm.fluxButton = Click("Flux", gm.BuyFlux);
        gm.transformerButton = Click("Transformer", gm.BuyTransformer);
        gm.generatorButton = Click("Generator", gm.BuyGenerator);
        gm.gyrostatButton = Click("Gyrostat", gm.BuyGyrostat);
        gm.loveButton = Click("Love", gm.BuyLove);

        Ball ball = Body("Ball", "Ball", -6).AddComponent<Ball>();
        ball.gameObject.AddComponent<Rigidbody2D>();
        ball.spriteRenderer = ball.GetComponent<SpriteRenderer>();
        // The default is the same Sprite the renderer starts with, named Ball.
        ball.defaultSprite = ball.spriteRenderer.sprite;
        ball.halfSprite = new Sprite { name = "HalfBall" };
        ball.ballSpeed = 10;
        ball.explosion = Prefab(new GameObject("Explosion"));
        ball.gm = gm;
        ball.ballUpButton = Click("BallSpeed", ball.UpgradeBallSpeed);
        ball.ballUpText = Label("BallSpeedText");
        ball.ballUpButtonText = Label("BallSpeedPrice");
        ball.brickUpButton = Click("BrickValue", ball.UpgradeBrickValue);
        ball.brickUpText = Label("BrickValueText");
        ball.brickUpButtonText = Label("BrickValuePrice");
        ball.paddleMultUpButton = Click("PaddleMultiplier", ball.UpgradePaddleMultiplier);
        ball.paddleMultUpText = Label("PaddleMultiplierText");
        ball.paddleMultUpButtonText = Label("PaddleMultiplierPrice");

        PlayerPaddle paddle = Body("Paddle", "Player", -8).AddComponent<PlayerPaddle>();
        paddle.spriteRenderer = paddle.GetComponent<SpriteRenderer>();
        paddle.defaultSprite = paddle.spriteRenderer.sprite;
        paddle.onHitSprite = new Sprite { name = "PaddleHit" };
        paddle.speed = 10;
        paddle.gm = gm;
        paddle.paddleUpButton = Click("PaddleSpeed", paddle.UpgradePaddleSpeed);
        paddle.paddleUpText = Label("PaddleSpeedText");
        paddle.paddleUpButtonText = Label("PaddleSpeedPrice");

        // Tagged Half and given a Collider2D so the enter Half command has a target.
        GameObject half = new GameObject("Half") { tag = "Half" };
        half.AddComponent<Collider2D>();
        SaveGame save = new GameObject("SaveGame").AddComponent<SaveGame>();
        save.gm = gm;
        Click("Save", save.SaveStats);
        Click("Clear", save.ClearStats);
        SceneButton("Menu", "Menu");
    }

    static Button Click(string name, Action click)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        buttons[name] = (button, click);
        return button;
    }

    static void SceneButton(string name, string nextScene)
    {
        // The suffix leaves the plain name to the button, which is the name the click command
        // uses.
        LoadScene loader = new GameObject(name + "Loader").AddComponent<LoadScene>();
        loader.nextScene = nextScene;
        Click(name, loader.ChangeScene);
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    //a body at x -9 with its sprite (a blank placeholder) and its sound
    static GameObject Body(string name, string tag, float y)
    {
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector3(-9, y, 0);
        body.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        body.AddComponent<AudioSource>();
        return body;
    }

    //an asset outside the scene
    static Transform Prefab(GameObject asset)
    {
        // The constructor put the object among the roots; removing it hides it from Find and
        // FindObjectsOfType while it can still be copied.
        SceneManager.GetActiveScene().roots.Remove(asset);
        return asset.transform;
    }

    static Transform Layout(params int[] points)
    {
        Transform layout = Prefab(new GameObject("Layout"));
        for (int i = 0; i < points.Length; i++)
        {
            GameObject brick = new GameObject("Brick") { tag = "Brick" };
            brick.AddComponent<Brick>().points = points[i];
            // Bricks stand 4 apart at height 8: three of them sit at x -14, -10 and -6.
            brick.transform.position = new Vector3(-14 + 4 * i, 8, 0);
            // Setting the parent also takes the brick off the scene's roots.
            brick.transform.parent = layout;
        }
        return layout;
    }
}
