//the game played through the example's scenes and commands: one test a feature, then the rules they rest on
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // Each test starts with no save file; the file and the engine's static state are shared,
        // which is why the tests run one at a time.
        File.Delete("PlayerPrefs.txt");
    }

    //what the screen shows at the start, then after each command
    static string[] Play(string commands)
    {
        StringWriter output = new StringWriter();
        Program.Run(new StringReader(commands.Replace(';', '\n')), output);
        // Every screen starts with "scene: ", so after the empty piece before the first is
        // dropped, [0] is the opening menu and [n] the screen after the nth command.
        return output.ToString().Split("scene: ")[1..];
    }

    static T Find<T>(string name)
    {
        // Looks in the scene that was active when Run returned.
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void ButtonsChangeScene()
    {
        Assert.Equal(new[] { "Menu", "Game", "Menu" }, System.Array.ConvertAll(Play("click Play;click Menu"), s => s.Split('\n')[0]));
    }

    [Fact]
    public void GameStartsFromTheSave()
    {
        PlayerPrefs.SetInt("Funds", 40);
        // [1] is the first Game screen: the saved 40 funds show and no upgrade has been bought.
        Assert.Contains("texts: FUNDS: 40 | Ball Speed 0/6 | UPGRADE $20 | Brick Value 0/6 | UPGRADE $30 | Paddle Multiplier 0/2 | UPGRADE $75 | Paddle Speed 0/8 | UPGRADE $15\n", Play("click Play")[1]);
        Assert.Equal(3, Find<GameManager>("GameManager").brickCount);
        Assert.Equal(new Vector2(0, 10), Find<Rigidbody2D>("Ball").velocity);
    }

    [Fact]
    public void PaddleMovesWithinBounds()
    {
        // Each frame moves the paddle by speed 10 times 0.02 s: 20 frames take it from x -9 to -5,
        // and the longer runs stop at -2.85 and -14.95.
        string[] screens = Play("click Play;right 20;right 60;left 200");
        Assert.Contains("Paddle: (-5.00, -8.00)", screens[2]);
        Assert.Contains("Paddle: (-2.85, -8.00)", screens[3]);
        Assert.Contains("Paddle: (-14.95, -8.00)", screens[4]);
    }

    [Fact]
    public void BallOutOfPlayIsPutBackAndCapped()
    {
        // 160 frames are 3.2 seconds of game time.
        Assert.Contains("Ball: (-9.00, -4.40)", Play("click Play;wait 160")[2]);
        Assert.Equal(new Vector2(0, 10), Find<Rigidbody2D>("Ball").velocity);
    }

    [Fact]
    public void BrickBreaks()
    {
        // Find returns the first brick, worth 5, so funds go from 0 to 5 and its explosion sits at
        // (-14, 8); 130 frames later, 2.6 s, the explosion is gone.
        string[] screens = Play("click Play;hit Brick;wait 130");
        Assert.Contains("FUNDS: 5 |", screens[2]);
        Assert.Contains("bricks: 10, 15\nexplosions: (-14.00, 8.00)\n", screens[2]);
        Assert.Contains("explosions: \n", screens[3]);
        Assert.Equal(2, Find<GameManager>("GameManager").brickCount);
        Assert.Equal(1, Find<AudioSource>("Ball").timesPlayed);
    }

    [Fact]
    public void HalfBallPaysHalfUntilThePaddle()
    {
        PlayerPrefs.SetInt("Funds", 30);
        // BrickValue spends the 30 saved funds, so the 3 after the brick hit is all that hit paid.
        string[] screens = Play("click Play;click BrickValue;enter Half;hit Brick;hit Paddle");
        Assert.Contains(") HalfBall", screens[3]);
        Assert.Contains("FUNDS: 3 |", screens[4]);
        Assert.Contains("Ball: (-9.00, -6.20) Ball\n", screens[5]);
    }

    [Fact]
    public void PaddleHitShowsItsSpriteForATenthOfASecond()
    {
        // 10 frames are 0.2 seconds, after which the plain sprite is back.
        string[] screens = Play("click Play;hit Paddle;wait 10");
        Assert.Contains("Paddle: (-9.00, -8.00) PaddleHit", screens[2]);
        Assert.Contains("Paddle: (-9.00, -8.00) Paddle\n", screens[3]);
        Assert.Equal(1, Find<AudioSource>("Paddle").timesPlayed);
    }

    [Fact]
    public void LastBrickBringsTheNextLayoutThenTheFirst()
    {
        // Each hit breaks the layout's first brick: the third hit empties the first layout and the
        // fifth empties the second.
        string[] screens = Play("click Play;hit Brick;hit Brick;hit Brick;hit Brick;hit Brick");
        Assert.Contains("bricks: 20, 25\n", screens[4]);
        Assert.Contains("bricks: 5, 10, 15\n", screens[6]);
    }

    [Fact]
    public void UpgradesRaiseTheirPricesUntilMaxedOut()
    {
        PlayerPrefs.SetInt("Funds", 2000);
        string[] screens = Play("click Play;click BallSpeed;click BrickValue;click PaddleMultiplier;click PaddleSpeed;click PaddleMultiplier;hit Brick");
        // The first four prices are 20, 30, 75 and 15, so the second Paddle Multiplier level cost
        // 1860 - 1760 = 100.
        Assert.Contains("texts: FUNDS: 1760 | Ball Speed 1/6 | UPGRADE $25 | Brick Value 1/6 | UPGRADE $40 | Paddle Multiplier 2/2 | MAXED OUT! | Paddle Speed 1/8 | UPGRADE $20\ndisabled: PaddleMultiplier\n", screens[6]);
        // The brick hit now pays 21.
        Assert.Contains("FUNDS: 1781 |", screens[7]);
        Assert.Equal(10.6f, Find<Ball>("Ball").ballSpeed, 3);
        Assert.Equal(11, Find<PlayerPaddle>("Paddle").speed);
    }

    [Fact]
    public void UpgradesAreRefusedWhenFundsAreShort()
    {
        PlayerPrefs.SetInt("Funds", 14);
        Assert.Contains("texts: FUNDS: 14 | Ball Speed 0/6 | UPGRADE $20 | Brick Value 0/6 | UPGRADE $30 | Paddle Multiplier 0/2 | UPGRADE $75 | Paddle Speed 0/8 | UPGRADE $15\n", Play("click Play;click BallSpeed;click BrickValue;click PaddleMultiplier;click PaddleSpeed")[5]);
    }

    [Fact]
    public void AllFivePartsWin()
    {
        PlayerPrefs.SetInt("Funds", 1700);
        string[] screens = Play("click Play;click Flux;click Transformer;click Generator;click Gyrostat;click Love;click Menu");
        // Four parts cost 1700 - 775 = 925; Love on screen [6] brings WinScreen.
        Assert.Contains("FUNDS: 775 |", screens[5]);
        Assert.Contains("disabled: Flux, Transformer, Generator, Gyrostat\n", screens[5]);
        Assert.StartsWith("WinScreen", screens[6]);
        Assert.StartsWith("Menu", screens[7]);
    }

    [Fact]
    public void PartIsRefusedWhenFundsAreShort()
    {
        PlayerPrefs.SetInt("Funds", 50);
        Assert.Contains("FUNDS: 0 |", Play("click Play;click Flux;click Transformer")[3]);
        // Only one of the two clicks played a sound, and the refused part's button stays enabled.
        Assert.Equal(1, Find<AudioSource>("GameManager").timesPlayed);
        Assert.True(Find<GameManager>("GameManager").transformerButton.interactable);
    }

    [Fact]
    public void SaveIsKeptForTheNextGame()
    {
        PlayerPrefs.SetInt("Funds", 100);
        Play("click Play;click Flux;click Save");
        // A second run reads the file the first one saved: 50 funds left and Flux bought.
        string screen = Play("click Play")[1];
        Assert.Contains("FUNDS: 50 |", screen);
        Assert.Contains("disabled: Flux\n", screen);
        // Adding parts 2 to 5 to the saved Flux purchase makes the game open on the win screen.
        for (int part = 2; part <= 5; part++)
        {
            PlayerPrefs.SetInt("Part" + part, 1);
        }
        Assert.StartsWith("WinScreen", Play("click Play")[1]);
    }

    [Fact]
    public void ClearSetsTheSaveBackToZero()
    {
        PlayerPrefs.SetInt("Funds", 100);
        PlayerPrefs.SetInt("Part1", 1);
        Play("click Play;click Clear");
        Assert.Equal("Funds=0\nPart1=0\nPart2=0\nPart3=0\nPart4=0\nPart5=0\n", File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // Quit ends the loop after its own screen, so click Play is never read: two screens in
        // all.
        Assert.Equal(2, Play("click Quit;click Play").Length);
    }
}
