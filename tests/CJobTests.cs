/*
 * Checks the game's rules one at a time by driving the same host that Main uses. The constructor
 * captures console output and boots to the title screen. Each test issues CHost.Run commands to
 * advance frames. Objects are placed straight into the Game scene's arrays, so a test does not
 * depend on random spawns. The tests then check fields, the current scene, and how many times a
 * line was printed. Sounds and ad calls show up only as printed lines, which is why they are
 * checked by counting output lines. CGlobal's static score and lives and the PlayerPrefs file
 * persist beyond a single test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, each through the start's own scenes and commands.
/// </summary>
public class CJobTests
{
    /// <summary>
    /// Captures every printed line: sound clip names, ad calls and unknown-command messages.
    /// </summary>
    private StringWriter Output { get; } = new StringWriter();

    /// <summary>
    /// The current Game scene's root, or null outside that scene.
    /// </summary>
    private static CGame Game
    {
        get { return CScenes.Game; }
    }

    public CJobTests()
    {
        // Redirected before Start, so the ad lines printed while Boot runs are captured.
        Console.SetOut(Output);
        Application.platform = RuntimePlatform.WindowsEditor;
        // Paced is left false because only Main sets it, so frames run without sleeping.
        CHost.Start();
    }

    private int Count(string line)
    {
        // Counts only whole lines that match exactly, so two plays of a sound count as 2.
        return Output.ToString().Split(Environment.NewLine).Count(l => l == line);
    }

    private static void Run(string command)
    {
        // An unknown command fails the test instead of silently running no frames.
        Assert.True(CHost.Run(command));
    }

    /// <summary>
    /// Fills every ice slot with a block that stands still above the screen, carrying its fruit,
    /// so that no block appears at random.
    /// </summary>
    private static void Park()
    {
        // Speed 0 at y -400 keeps each block parked.
        for(int n = 0; n < CIceArray.NUMBER_ICE; n++)
        {
            Block(n, 0.0f, -400.0f);
        }
    }

    private static void Block(int n, float x, float y)
    {
        Game.IceArray.Array[n].Flag = true;
        Game.IceArray.Array[n].Speed = 0.0f;
        Game.IceArray.Array[n].PosX = x;
        Game.IceArray.Array[n].PosY = y;
        Game.FruitArray.Array[n].Flag = true;
        Game.FruitArray.Array[n].Linked = true;
        Game.FruitArray.Array[n].Speed = 0.0f;
        // Same x offset from the block that the falling-block test checks for linked fruit.
        Game.FruitArray.Array[n].PosX = x - 4.0f;
        Game.FruitArray.Array[n].PosY = y + 28.0f;
    }

    private static CFruit Freed(int index, float x, float y)
    {
        // Always uses fruit slot 0, so only one freed fruit exists at a time.
        CFruit fruit = Game.FruitArray.Array[0];
        fruit.Flag = true;
        fruit.Linked = false;
        fruit.Bounce = false;
        fruit.Index = index;
        // Speed -24 and Timer 192 match what a shot leaves on a fruit it frees.
        fruit.Speed = -24.0f;
        fruit.Timer = 192;
        fruit.PosX = x;
        fruit.PosY = y;
        return fruit;
    }

    [Fact]
    public void BootSetsUpAdsOnceThenLoadsTitle()
    {
        // Three frames run, yet the ad setup prints once and Boot has already moved on to Title.
        Run("wait 3");

        Assert.Equal(1, Count("ads: location awareness TRUNCATED"));
        Assert.Equal(1, Count("ads: banner at BottomCenter"));
        Assert.Equal(25, Application.targetFrameRate);
        Assert.Equal("Title", EngineHost.Scene);
    }

    [Fact]
    public void KeysTurnMoveStopAndFireOnTheEditor()
    {
        // On Title, fire loads Game after the frame.
        Run("fire");
        Assert.Equal("Game", EngineHost.Scene);

        // The first step left lands at 144 and the next at 130, 14 per frame, advancing the walk
        // sprite index.
        Run("left 1");
        Assert.False(Game.Wolf.Dir);
        Assert.Equal(144.0f, Game.Wolf.PosX);
        Assert.Equal(2, Game.Wolf.Index);
        Run("left 1");
        Assert.Equal(130.0f, Game.Wolf.PosX);
        Assert.Equal(3, Game.Wolf.Index);
        Run("left 20");
        // Twenty more steps would pass 0, so the position is held at 0.
        Assert.Equal(0.0f, Game.Wolf.PosX);
        // The first press of the opposite key only turns the shooter; PosX stays at 0.
        Run("right 1");
        Assert.True(Game.Wolf.Dir);
        Assert.Equal(0.0f, Game.Wolf.PosX);
        Run("right 30");
        Assert.Equal(288.0f, Game.Wolf.PosX);

        // On the editor, tilt and touch neither move nor fire; only the space key shoots.
        Run("tilt -0.5 3");
        Run("touch");
        Assert.Equal(288.0f, Game.Wolf.PosX);
        Assert.DoesNotContain(Game.FireArray.Array, f => f.Flag);
        Run("fire");
        Assert.Single(Game.FireArray.Array, f => f.Flag);
    }

    [Fact]
    public void TiltMovesAndTouchFiresOnAndroid()
    {
        Application.platform = RuntimePlatform.Android;
        Run("touch");
        Assert.Equal("Game", EngineHost.Scene);

        // On Android, three frames of tilt 0.5 move the shooter to 228, while the keys and fire
        // are ignored.
        Run("tilt 0.5 3");
        Assert.Equal(228.0f, Game.Wolf.PosX);
        Run("tilt -0.5 1");
        Assert.False(Game.Wolf.Dir);
        Run("left 3");
        Run("fire");
        Assert.Equal(228.0f, Game.Wolf.PosX);
        Assert.DoesNotContain(Game.FireArray.Array, f => f.Flag);
        Run("touch");
        // The first shot is expected in slot 24.
        Assert.Equal(236.0f, Game.FireArray.Array[24].PosX);
    }

    [Fact]
    public void ShotsRiseAndEveryMissRaisesThePlatform()
    {
        Run("fire");
        // Parked blocks keep random blocks from stopping the shot.
        Park();
        Run("fire");
        CFire shot = Game.FireArray.Array[24];
        Assert.True(shot.Flag);
        Assert.Equal(316.0f, shot.PosX);
        Assert.Equal(586.0f, shot.PosY);
        Assert.Equal(1, Count("SoundFire"));

        Run("wait 1");
        // The shot rises 12 per frame, from 586 to 574.
        Assert.Equal(574.0f, shot.PosY);
        Assert.Equal(1, shot.Index);
        Run("wait 4");
        Assert.Equal(1, Game.Wolf.Index);
        Run("wait 1");
        Assert.Equal(0, Game.Wolf.Index);
        // A shot that hits nothing is gone after 52 frames and raises Rise by 2.
        Run("wait 46");
        Assert.False(shot.Flag);
        Assert.Equal(2.0f, Game.Log.Rise);

        Block(0, 300.0f, 300.0f);
        Run("fire");
        Run("wait 16");
        Assert.False(Game.IceArray.Array[0].Flag);
        // A shot that hits a block adds no rise, so Rise falls back to 0.
        Park();
        Run("wait 44");
        Assert.Equal(0.0f, Game.Log.Rise);
        Run("fire");
        Run("wait 52");
        Assert.Equal(2.0f, Game.Log.Rise);

        // With every shot slot busy, fire plays no sound: the count stays at the three earlier
        // shots.
        foreach(CFire fire in Game.FireArray.Array)
        {
            fire.Flag = true;
            fire.PosY = 300.0f;
        }

        Run("fire");
        Assert.Equal(3, Count("SoundFire"));
    }

    [Fact]
    public void BlocksFallWithTheirFruitAndRaiseThePlatformPast800()
    {
        Run("fire");
        Run("wait 1");
        // The first frame in Game spawns exactly one block, in slot 24.
        CIce ice = Game.IceArray.Array[24];
        CFruit fruit = Game.FruitArray.Array[24];
        Assert.Single(Game.IceArray.Array, i => i.Flag);
        Assert.InRange(ice.PosX, 0.0f, 431.0f);
        // After one frame a new block has moved down one step of its Speed from -64.
        Assert.Equal(-64.0f + ice.Speed, ice.PosY);
        Assert.All(Game.IceArray.Array, i => Assert.InRange(i.Speed, 4.0f, 9.0f));
        Assert.True(fruit.Flag && fruit.Linked);
        Assert.Equal(ice.PosX - 4.0f, fruit.PosX);
        float gap = fruit.PosY - ice.PosY;
        Run("wait 5");
        Assert.Equal(gap, fruit.PosY - ice.PosY);

        // One step from 799 takes the block past 800, which removes it, raises Rise by 32 and
        // plays SoundLog.
        ice.PosY = 799.0f;
        Run("wait 1");
        Assert.False(ice.Flag);
        Assert.Equal(32.0f, Game.Log.Rise);
        Assert.Equal(1, Count("SoundLog"));
    }

    [Fact]
    public void AShotDestroysABlockAndFreesItsFruit()
    {
        Run("fire");
        Block(0, 300.0f, 300.0f);
        Run("fire");
        Run("wait 16");

        Assert.False(Game.IceArray.Array[0].Flag);
        CFruit fruit = Game.FruitArray.Array[0];
        Assert.True(fruit.Flag);
        Assert.False(fruit.Linked);
        Assert.Equal(-24.0f, fruit.Speed);
        Assert.Equal(192, fruit.Timer);
        // The test expects the explosion in slot 99, offset -40, -16 from the block at 300, 300.
        CExplode explode = Game.ExplodeArray.Array[99];
        Assert.True(explode.Flag);
        Assert.Equal(260.0f, explode.PosX);
        Assert.Equal(284.0f, explode.PosY);
        Assert.Equal(1, Count("SoundExplode"));
    }

    [Fact]
    public void FreedFruitHopsBouncesOnceBlinksAndVanishes()
    {
        Run("fire");
        Park();
        CFruit fruit = Freed(1, 0.0f, 300.0f);

        // The fruit rises 24 in its first frame, from 300 to 276.
        Run("wait 1");
        Assert.Equal(276.0f, fruit.PosY);
        // It bounces once, at 644, and then rests there.
        Run("wait 34");
        Assert.Equal(644.0f, fruit.PosY);
        Assert.Equal(1, Count("SoundBounce"));
        Run("wait 93");
        Assert.Equal(644.0f, fruit.PosY);
        Assert.Equal(1, Count("SoundBounce"));
        Assert.True(fruit.spriteRenderer.enabled);
        // After 1 + 34 + 93 = 128 frames it starts to blink; it is removed on frame 192, which
        // matches Timer 192.
        Run("wait 1");
        Assert.False(fruit.spriteRenderer.enabled);
        Run("wait 62");
        Assert.True(fruit.Flag);
        Run("wait 1");
        Assert.False(fruit.Flag);
    }

    [Fact]
    public void PickupsScoreAndTheStarClearsEveryBlock()
    {
        Run("fire");
        Park();
        // Speed 0 keeps the fruit on the shooter; index 2 is worth 30.
        Freed(2, 200.0f, 600.0f).Speed = 0.0f;
        Run("wait 1");
        Assert.Equal(30, CGlobal.m_nScore);
        Assert.Equal(1, Count("SoundPickup"));

        // Index 5 adds 60, bringing the score to 90. It also destroys every block with an
        // explosion and frees each block's fruit.
        Freed(5, 200.0f, 600.0f).Speed = 0.0f;
        Run("wait 1");
        Assert.Equal(90, CGlobal.m_nScore);
        Assert.Equal(1, Count("SoundStar"));
        Assert.DoesNotContain(Game.IceArray.Array, i => i.Flag);
        Assert.Equal(25, Game.ExplodeArray.Array.Count(e => e.Flag));
        Assert.All(Game.FruitArray.Array.Skip(1), f => Assert.True(f.Flag && !f.Linked && f.Timer == 192));
    }

    [Fact]
    public void HitsCostLivesWithABlinkingGraceUntilGameover()
    {
        Run("fire");
        Park();
        // A block at 200, 560 touches the shooter in the next frame.
        Block(0, 200.0f, 560.0f);
        Run("wait 1");
        Assert.Equal(1, Count("SoundDead"));
        Assert.False(Game.IceArray.Array[0].Flag || Game.FruitArray.Array[0].Flag);
        Assert.Equal("AA-", CHost.Shown(Game.Lives.Array));

        // A hit during the blinking grace does not cost a life right away; the life drops only
        // once 32 frames have passed since the first hit.
        Block(0, 200.0f, 560.0f);
        Run("wait 1");
        Assert.False(Game.Wolf.spriteRenderer.enabled);
        Assert.Equal(2, CGlobal.m_nLives);
        Run("wait 31");
        Assert.Equal(1, CGlobal.m_nLives);
        Block(0, 200.0f, 560.0f);
        Run("wait 32");
        // With every life shown as lost the game goes on; the next hit ends it.
        Assert.Equal("---", CHost.Shown(Game.Lives.Array));
        Assert.Equal("Game", EngineHost.Scene);
        Block(0, 200.0f, 560.0f);
        Run("wait 32");
        Assert.Equal("Gameover", EngineHost.Scene);
    }

    [Fact]
    public void ThePlatformPaysItsRiseAndGoesTooHigh()
    {
        Run("fire");
        // A Rise of 40 is paid off 3 per frame: 474 after one frame, 444 after ten more. The
        // shooter stays 86 above the platform.
        Game.Log.Rise = 40.0f;
        Run("wait 1");
        Assert.Equal(474.0f, Game.Log.PosY);
        Assert.Equal(560.0f, Game.Wolf.PosY);
        Run("wait 10");
        Assert.Equal(444.0f, Game.Log.PosY);
        Assert.Equal(530.0f, Game.Wolf.PosY);

        // A platform that is above the top with rise still owed ends the game.
        Game.Log.PosY = -15.0f;
        Game.Log.Rise = 20.0f;
        Run("wait 1");
        Assert.Equal("Gameover", EngineHost.Scene);
    }

    [Fact]
    public void ExplosionsPlaySixteenFramesThenFreeTheirSlot()
    {
        Run("fire");
        CExplode explode = Game.ExplodeArray.Array[0];
        explode.Flag = true;
        explode.Index = 0;
        // After 15 frames the 16th sprite, index 15, is shown and the explosion is still live; the
        // next frame frees its slot and hides it.
        Run("wait 15");
        Assert.Equal(explode.sprites[15], explode.spriteRenderer.sprite);
        Assert.True(explode.Flag);
        Run("wait 1");
        Assert.False(explode.Flag);
        Assert.False(explode.spriteRenderer.enabled);
    }

    [Fact]
    public void ScoresShowWithoutLeadingZerosAndCentre()
    {
        Run("fire");
        // A score of 0 shows a single 0 with no leading zeros.
        Assert.Equal("0", CHost.Shown(Game.Score.Array));
        Game.Score.Score = 1050;
        Assert.Equal("1050", CHost.Shown(Game.Score.Array));
        Assert.Equal(0.0f, Game.Score.transform.position.x);

        CGlobal.m_nScore = 450;
        EngineHost.Load("Gameover");
        Assert.Equal("450", CHost.Shown(CScenes.Gameover.YourScore.Array));
        // Gameover scores are centred, so three digits start at x -0.24.
        Assert.Equal(-0.24f, CScenes.Gameover.YourScore.transform.position.x, 0.0001f);
    }

    [Fact]
    public void GameoverKeepsTheHighScoreFromRunToRun()
    {
        // Adding 10 to the stored value always makes a new high score, whatever an earlier run
        // left in PlayerPrefs.txt.
        int high = PlayerPrefs.GetInt("m_nHighScore", 0) + 10;
        CGlobal.m_nScore = high;
        EngineHost.Load("Gameover");
        Assert.Equal(high.ToString(), CHost.Shown(CScenes.Gameover.HighScore.Array));
        Assert.Contains("m_nHighScore=" + high, File.ReadAllLines("PlayerPrefs.txt"));

        // A lower score leaves the saved high score unchanged.
        CGlobal.m_nScore = 5;
        EngineHost.Load("Gameover");
        Assert.Equal("5", CHost.Shown(CScenes.Gameover.YourScore.Array));
        Assert.Equal(high.ToString(), CHost.Shown(CScenes.Gameover.HighScore.Array));
        Run("fire");
        Assert.Equal("Title", EngineHost.Scene);
    }

    [Fact]
    public void SnowflakesDriftDownAndWrap()
    {
        Run("wait 1");
        // The eight flakes start at eight different x positions.
        Assert.Equal(8, CScenes.Flakes.Select(f => f.transform.position.x).Distinct().Count());

        foreach(MonoBehaviour flake in CScenes.Flakes)
        {
            flake.transform.position = new Vector2(0.0f, 3.0f);
        }

        Run("wait 50");
        float fall1 = CScenes.Flakes.OfType<CFlake1>().Average(f => 3.0f - f.transform.position.y);
        float fall2 = CScenes.Flakes.OfType<CFlake2>().Average(f => 3.0f - f.transform.position.y);
        // Over 50 frames the first kind falls about half as far as the second.
        Assert.InRange(fall1, 0.3f, 0.7f);
        Assert.InRange(fall2, 0.6f, 1.4f);

        // A flake just past the right and bottom edges wraps to the left and top.
        CScenes.Flakes[0].transform.position = new Vector2(2.45f, -4.05f);
        Run("wait 1");
        Assert.InRange(CScenes.Flakes[0].transform.position.x, -2.4f, -2.3f);
        Assert.InRange(CScenes.Flakes[0].transform.position.y, 3.9f, 4.0f);
    }

    [Fact]
    public void SoundsReachTheAudioAndOverlap()
    {
        Run("fire");
        Game.SoundManager.Play(Game.SoundManager.SoundStar);
        Game.SoundManager.Play(Game.SoundManager.SoundPickup);
        // Both clips print in the order they were played, so one sound does not cut off the other.
        Assert.EndsWith("SoundStar" + Environment.NewLine + "SoundPickup" + Environment.NewLine, Output.ToString());
    }
}
