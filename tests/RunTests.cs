/*
 * End-to-end tests that play the loaded game through scripted input and check character state,
 * score, saved prefs and screen text. Each test opens a fresh save and run, lays pooled objects
 * ahead of the character, advances time with G.Run waits or single frames, then asserts. Spawn and
 * Right place objects by lane, Steer and Drive dodge walls while time passes, and JumpPeak
 * measures a jump. The tests share one running game and its singletons, so a test that changes a
 * shared setting puts it back in a finally block.
 */
using System;
using UnityEngine;
using Xunit;

// A run, its specials and its end, through the loaded game.
[Collection("game")]
public class RunTests : GameTest
{
    /// <summary>
    /// Takes an object from its pool and places it metres ahead of the character. It then shifts
    /// the object 5 units sideways per lane, so lane -1 lands on the left lane at x -5 and lane 1
    /// on the right lane at x 5 while the track runs along z.
    /// </summary>
    internal static GameObject Spawn(PoolType type, float metres, int lane = 0)
    {
        GameObject go = PoolController.Spawn(type);
        G.Ahead(go, metres);
        go.transform.position = go.transform.position + Right() * (5f * lane);
        return go;
    }

    /// <summary>
    /// Turns the forward direction a quarter turn about the vertical axis and drops its height.
    /// Forward (0,0,1) gives (1,0,0), and after the corner forward (1,0,0) gives (0,0,-1), so the
    /// offsets stay sideways in both directions.
    /// </summary>
    static Vector3 Right()
    {
        Vector3 f = G.Forward();
        return new Vector3(f.z, 0f, -f.x);
    }

    /// <summary>
    /// With a unit direction as b, this gives how far a lies along it, which Steer uses for
    /// distance ahead and sideways.
    /// </summary>
    static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

    // Plays as a player does: when a wall is ahead in the lane, changes to a free one
    static void Drive(Func<bool> done, float seconds)
    {
        // Time is counted as 60 frames per second, so 0.5 s runs at most 30 frames. The done check
        // runs before each frame and ends the loop early. Steer is asked only every fourth frame.
        for (int frame = 0; frame < seconds * 60 && !done(); frame++)
        {
            if (frame % 4 == 0) Steer();
            Player.Frames(1);
        }
    }

    static void Steer()
    {
        CharController c = G.Char;
        // No new key is sent while a lane change is still under way, or once the run is over.
        if (c.currentLane != c.lastLane || c.IsDead()) return;
        // currentLane is treated as 0, 1 or 2, which gives lane -1 for left, 0 for middle and 1
        // for right.
        int lane = (int)c.currentLane - 1;
        bool[] danger = new bool[3];
        Vector3 p = c.transform.position;
        foreach (string tag in new[] { "Tag_GameWall", "Tag_GameWallSlide" })
        {
            foreach (GameObject wall in GameObject.FindGameObjectsWithTag(tag))
            {
                float ahead = Dot(wall.transform.position - p, G.Forward());
                // The sideways offset is rounded to whole lanes relative to the player, then made
                // absolute. For example, with the player on the left (-1) and a wall 10 units to
                // the right, round(10/5) = 2, and 2 - 1 = 1 gives the right lane.
                int wallLane = (int)Math.Round(Dot(wall.transform.position - p, Right()) / 5f) + lane;
                // Only walls from 8 behind to 30 ahead count. A wall outside the three lanes is
                // ignored, so the index stays within 0 to 2.
                if (ahead > -8f && ahead < 30f && wallLane >= -1 && wallLane <= 1) danger[wallLane + 1] = true;
            }
        }
        if (!danger[lane + 1]) return;
        // The left lane is tried first. When both neighbours are blocked, no key is sent.
        if (lane > -1 && !danger[lane]) Player.Run("key left");
        else if (lane < 1 && !danger[lane + 2]) Player.Run("key right");
    }

    // The highest the player rises in a jump
    static float JumpPeak()
    {
        // Samples the height for 90 frames, about 1.5 s, and keeps the highest value. Because the
        // maximum starts at 0, a jump that stays below 0 reports 0.
        Player.Run("key up");
        float peak = 0f;
        for (int frame = 0; frame < 90; frame++)
        {
            peak = Math.Max(peak, G.Char.transform.position.y);
            Player.Frames(1);
        }
        return peak;
    }

    // A run on a track cleared of the first chunks, so that only what a test lays is in the way
    internal static void StartRun(string character, params string[] prefs)
    {
        // The prefs are passed as key and value pairs, for example "FLAMENGO_TEAM_SCORE", "1200".
        G.NewSave("Flamengo", prefs);
        Play(character);
    }

    internal static void Play(string character)
    {
        G.Call("CharacterTeamController", "ChangeCharacter_" + character);
        G.Run("wait 1.5", "click JOGAR", "wait 3");
        // Returns the chunks laid at the start of the run to their pools, and the wait afterwards
        // lets the run settle.
        PoolController.Instance.ReclameAllPools();
        G.Run("wait 2");
    }

    [Fact]
    public void J4_ARunChangesLanesJumpsSlidesCollectsTurnsTheCornerAndEndsOnAWall()
    {
        StartRun("Barrico");
        // The lanes sit 5 units apart on x. Key and swipe input both move one lane.
        G.Run("key left", "wait 0.5");
        Assert.Equal(Lane.Left, G.Char.GetCurrentLane());
        Assert.InRange(G.Char.transform.position.x, -5.5f, -4.5f);
        G.Run("key right", "wait 0.5");
        Assert.InRange(G.Char.transform.position.x, -0.5f, 0.5f);
        G.Run("swipe right", "wait 0.5");
        Assert.InRange(G.Char.transform.position.x, 4.5f, 5.5f);
        G.Run("swipe left", "wait 0.5");
        Assert.Equal(Lane.Middle, G.Char.GetCurrentLane());

        G.Run("key up", "wait 0.1");
        Assert.True(G.Char.transform.position.y > 1f);
        G.Run("wait 1", "key down");
        Assert.True(G.Char.IsSliding());
        // Pressing down in mid-air gives a jump slide. Drive then waits for the ordinary slide
        // that follows it on the ground.
        G.Run("wait 0.5", "key up", "wait 0.1", "key down");
        Assert.True(G.Char.IsJumpSliding());
        Drive(() => G.Char.IsSliding(), 0.5f);
        Assert.True(G.Char.IsSliding());
        Assert.True(G.Char.IsGrounded());

        // A coin adds 1 and the ball adds 50 more, hence coins + 51.
        int coins = ScoreController.Instance.ReturnCurrentTotalCoins();
        Spawn(PoolType.Coin, 6f);
        string screen = G.Run("wait 1");
        Assert.Equal(coins + 1, ScoreController.Instance.ReturnCurrentTotalCoins());
        Spawn(PoolType.Ball, 6f);
        screen = G.Run("wait 0.8");
        Assert.Equal(coins + 51, ScoreController.Instance.ReturnCurrentTotalCoins());
        Assert.Contains("GOOOL! | +50", screen);
        // The screen text is a list of cells joined by " | ". The HUD shows the coin total next to
        // the distance in whole metres.
        Assert.Contains("| " + (coins + 51) + " | " + (int)ScoreController.Instance.ReturnCurrentTotalDistance() + "m |", screen);

        // Moving left into a container in the left lane is a side bump. The lane change is undone,
        // the player stays in the middle, and the run goes on.
        Spawn(PoolType.Container, 2f, -1);
        G.Run("key left");
        Drive(() => G.Char.ReturnCollisionSide() != CollisionSide.Null, 0.5f);
        Assert.Equal(CollisionSide.Left, G.Char.ReturnCollisionSide());
        G.Run("wait 0.5");
        Assert.Equal(Lane.Middle, G.Char.GetCurrentLane());
        Assert.False(G.Char.IsDead());
        // from the right lane, a bump into the middle one sends the player back to the right
        G.Run("key right", "wait 1");
        Spawn(PoolType.Container, 2f, -1);
        G.Run("key left");
        Drive(() => G.Char.ReturnCollisionSide() != CollisionSide.Null, 0.5f);
        Assert.Equal(CollisionSide.Left, G.Char.ReturnCollisionSide());
        G.Run("wait 0.5");
        Assert.Equal(Lane.Right, G.Char.GetCurrentLane());
        G.Run("wait 1", "key left", "wait 0.5");
        Assert.False(G.Char.IsDead());

        // Up to two minutes of steered running bring the player to the corner, where the level
        // turns to ForwardX near z 944.
        Drive(() => G.Char.GetCurrentLevelDirection() == LevelDirection.ForwardX || G.Char.IsDead(), 120f);
        Assert.False(G.Char.IsDead());
        Assert.Equal(LevelDirection.ForwardX, G.Char.GetCurrentLevelDirection());
        Assert.InRange(G.Char.transform.position.z, 938f, 950f);
        // Coins past the corner, within 5.1 of z 944 and beyond x 15, show that the track is now
        // laid along the new direction.
        int laid = 0;
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Tag_GameCoin"))
        {
            if (Math.Abs(coin.transform.position.z - 944f) <= 5.1f && coin.transform.position.x > 15f) laid++;
        }
        Assert.True(laid > 0);

        // A ManWall in the lane ends the run. The layout then shows the end screen, or the unlock
        // screen first.
        Spawn(PoolType.ManWall, 10f);
        G.Run("wait 1.5");
        Assert.True(G.Char.IsDead());
        Assert.True(G.Char.HasHitWall());
        G.Run("wait 3");
        Assert.Contains(G.Layout, new[] { LayoutScreen.End, LayoutScreen.Unlock });
    }

    [Fact]
    public void J4_BarriersArePassedByJumpingOrSlidingAndEndTheRunOtherwise()
    {
        StartRun("Barrico");
        // Each barrier is met with its matching move. The SlideJump kind lets either a swipe up or
        // a swipe down pass, and a SlideUnder met with no move kills.
        Spawn(PoolType.Barrier_JumpOver, 3.5f);
        G.Run("key up", "wait 1");
        Assert.False(G.Char.IsDead());
        Spawn(PoolType.Barrier_SlideUnder, 4f);
        G.Run("key down", "wait 1");
        Assert.False(G.Char.IsDead());
        Spawn(PoolType.Barrier_SlideJump, 4.5f);
        G.Run("swipe up", "wait 1");
        Assert.False(G.Char.IsDead());
        Spawn(PoolType.Barrier_SlideJump, 5f);
        G.Run("swipe down", "wait 1");
        Assert.False(G.Char.IsDead());
        Spawn(PoolType.Barrier_SlideUnder, 4f);
        G.Run("wait 1");
        Assert.True(G.Char.IsDead());
        Assert.True(G.Char.HasHitWall());
    }

    [Fact]
    public void J7_TheAchievementFollowsTheTeamTotal()
    {
        foreach (Tuple<string, string> achievement in new[] { Tuple.Create("19", "1 sandalha"), Tuple.Create("20", "Roupas novas"), Tuple.Create("1000000", "Milionario") })
        {
            // Each pass starts a new save with its own team total, then collects one coin and dies
            // on a wall.
            StartRun("Barrico", "FLAMENGO_TEAM_SCORE", achievement.Item1);
            Spawn(PoolType.Coin, 4f);
            G.Run("wait 1");
            Spawn(PoolType.ManWall, 6f);
            G.Run("wait 4");
            // An unlock screen, if one shows, is closed first so the end screen can be read.
            if (G.Layout == LayoutScreen.Unlock) G.Run("click OK");
            string end = G.Run("wait 2");
            // The end screen names exactly one achievement, the one paired with that starting
            // total.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(end, "Conquista: "));
            Assert.Contains("Conquista: " + achievement.Item2 + " |", end);
        }
    }

    [Fact]
    public void J5_EachPickupSpecialLastsTenSecondsWithTheBarAndTheShieldBreaksOneWall()
    {
        StartRun("Barrico");
        LevelPoolController level = LevelPoolController.Instance;
        SpecialController specials = SpecialController.Instance;
        Tuple<GameObject, GameSpecial, string>[] pickups = {
            Tuple.Create(level.jumpSpecialObject, GameSpecial.DoubleJump, "special_pulo"),
            Tuple.Create(level.magnetSpecialObject, GameSpecial.Magnet, "special_magnet"),
            Tuple.Create(level.slowDownSpecialObject, GameSpecial.SlowTime, "special_tempo"),
            Tuple.Create(level.blockerSpecialObject, GameSpecial.Escudo, "special_escudo"),
            Tuple.Create(level.twoXSpecialObject, GameSpecial.DoubleCoin, "special_2x")
        };
        // Measured before any special, for comparison with the DoubleJump peak.
        float plainJump = JumpPeak();
        foreach (Tuple<GameObject, GameSpecial, string> pickup in pickups)
        {
            // the HUD picks its icon when the bar shows, so each special here starts from none
            specials.DeactivateSpecials();
            G.Run("wait 0.1");
            // Pickups are moved ahead directly rather than spawned from a pool, and collecting one
            // deactivates it.
            G.Ahead(pickup.Item1, 5f);
            string screen = G.Run("wait 1");
            Assert.Equal(pickup.Item2, specials.GetCurrentGameSpecial());
            Assert.Contains("special_bar | " + pickup.Item3, screen);
            Assert.False(pickup.Item1.activeSelf);
            if (pickup.Item2 == GameSpecial.DoubleJump)
            {
                // the run springs and the jump rises higher
                Assert.Equal(1.1f, G.Char.GetRunSpeed(), 3);
                // With DoubleJump on, the run speed is 1.1 and the peak rises more than 1 unit
                // higher.
                Assert.True(JumpPeak() > plainJump + 1f);
            }
            if (pickup.Item2 == GameSpecial.SlowTime) Assert.InRange(Time.timeScale, 0.4f, 0.7f);
        }
        // the high jump and the slow time have ended, the 2x is on
        Assert.Equal(1f, G.Char.GetRunSpeed());
        // DoubleCoin was collected last, so it is the special still on, and each coin counts
        // twice.
        Assert.Equal(1f, Time.timeScale);
        int coins = ScoreController.Instance.ReturnCurrentTotalCoins();
        Spawn(PoolType.Coin, 5f);
        G.Run("wait 1");
        Assert.Equal(coins + 2, ScoreController.Instance.ReturnCurrentTotalCoins());
        // About 9.5 of its 10 seconds have now passed, so the bar is nearly empty. One more second
        // ends it and the bar leaves the screen.
        Drive(() => false, 7.5f);
        Assert.Equal(GameSpecial.DoubleCoin, specials.GetCurrentGameSpecial());
        Assert.InRange(InterfaceController.Instance.layoutGame.filledSprited.fillAmount, 0.01f, 0.1f);
        Drive(() => false, 1f);
        Assert.Equal(GameSpecial.Null, specials.GetCurrentGameSpecial());
        Assert.False(specials.has2xSpecial);
        Assert.DoesNotContain("special_bar", G.Run("wait 1"));

        // muted, the magnet's sound stays off
        G.Call("Settings", "ToggleSound_Callback");
        // Sound is switched off for the pickup and back on before the asserts, so the shared game
        // keeps sound on for later steps.
        G.Ahead(level.magnetSpecialObject, 5f);
        string muted = G.Run("wait 1");
        G.Call("Settings", "ToggleSound_Callback");
        Assert.DoesNotContain("audioSpecialMagnet", muted);
        Assert.True(specials.magnetColliderObject.activeSelf);
        // A coin in the right lane, 9 ahead, is pulled in by the magnet within 0.3 s.
        GameObject far = Spawn(PoolType.Coin, 9f, 1);
        G.Run("wait 0.3");
        Assert.False(far.activeSelf);

        // The shield replaces the magnet and takes its collider away. The first wall breaks and
        // ends the shield, so the second wall kills.
        G.Ahead(level.blockerSpecialObject, 5f);
        G.Run("wait 1");
        Assert.False(specials.magnetColliderObject.activeSelf);
        GameObject wall = Spawn(PoolType.ManWall, 6f);
        G.Run("wait 1");
        Assert.False(G.Char.IsDead());
        Assert.False(wall.activeSelf);
        Assert.Equal(GameSpecial.Null, specials.GetCurrentGameSpecial());
        Spawn(PoolType.ManWall, 6f);
        G.Run("wait 1");
        Assert.True(G.Char.IsDead());
    }

    [Fact]
    public void J5_TheCharactersOwnSpecialComesWithCoins()
    {
        // Three coins are set to trigger the character's special, and the finally block puts back
        // 50 for later tests in the shared game.
        SpecialController.Instance.characterSpecialCoinAmount = 3;
        StartRun("Badu", "FLAMENGO_TEAM_SCORE", "1200");
        try
        {
            Spawn(PoolType.Coin, 5f);
            Spawn(PoolType.Coin, 7f);
            G.Run("wait 1");
            Assert.Equal(GameSpecial.Null, SpecialController.Instance.GetCurrentGameSpecial());
            Spawn(PoolType.Coin, 5f);
            G.Run("wait 1");
            Assert.Equal(GameSpecial.DoubleCoin, SpecialController.Instance.GetCurrentGameSpecial());

            // never while another special is on
            G.Ahead(LevelPoolController.Instance.blockerSpecialObject, 5f);
            // With the shield on, these three coins must not replace it.
            for (int i = 0; i < 3; i++) Spawn(PoolType.Coin, 7f + i);
            G.Run("wait 1.5");
            Assert.Equal(GameSpecial.Escudo, SpecialController.Instance.GetCurrentGameSpecial());
        }
        finally
        {
            SpecialController.Instance.characterSpecialCoinAmount = 50;
        }
    }

    [Fact]
    public void J7_TheEndOfARunAddsTheScoreWithJijosBonusUnlocksAndShowsTheEndScreen()
    {
        StartRun("Jijo", "FLAMENGO_TEAM_SCORE", "25000", "TEAM_DISTANCE", "3");
        for (int i = 0; i < 10; i++) Spawn(PoolType.Coin, 4f + i);
        G.Run("wait 1.5");
        Assert.Equal(10, ScoreController.Instance.ReturnCurrentTotalCoins());
        Spawn(PoolType.ManWall, 6f);
        G.Run("wait 1");
        int distance = (int)ScoreController.Instance.ReturnCurrentTotalDistance();
        // The total is 25000 + 10 coins + 2. The 2 is 20% of the 10 coins.
        Assert.Equal(25012, PlayerPrefs.GetInt("FLAMENGO_TEAM_SCORE"));
        // The stored 3 gives way to this run's distance.
        Assert.Equal(distance, PlayerPrefs.GetInt("TEAM_DISTANCE"));

        string unlock = G.Run("wait 2.5");
        Assert.Equal(LayoutScreen.Unlock, G.Layout);
        Assert.Contains("NOVO PERSONAGEM LIBERADO! | BADU | 2x moedas | Badu agora joga pelo seu time!", unlock);
        Assert.True(PlayerPrefs.HasKey("BADU_Flamengo_UNLOCKED"));

        string end = G.Run("click OK", "wait 6");
        Assert.Equal(LayoutScreen.End, G.Layout);
        // The end screen shows 12 coins (10 plus the bonus 2), the distance, the team total with
        // two decimals and a comma, and then the achievement.
        Assert.Contains("12 | " + distance + " | 25012,00 | Conquista: Carro novo | DICA | ", end);
        Assert.Contains("jijo_20_porcento", end);
        // The tip is one sentence that starts with a capital and ends with a full stop.
        Assert.Matches("DICA \\| [A-Z][^|]+\\. \\| JOGAR DE NOVO", end);

        // Playing again starts a new run with the coins back at 0.
        G.Run("click JOGAR DE NOVO", "wait 2");
        Assert.Equal(LayoutScreen.Game, G.Layout);
        Assert.True(LevelController.Instance.IsLevelStarted());
        Assert.Equal(0, ScoreController.Instance.ReturnCurrentTotalCoins());
        Spawn(PoolType.ManWall, 6f);
        G.Run("wait 4");
        Assert.Equal(LayoutScreen.Unlock, G.Layout);
        // The home screen shows the stored team total and distance.
        string home = G.Run("click OK", "wait 1", "click SAIR", "wait 2");
        Assert.Equal(LayoutScreen.Home, G.Layout);
        Assert.Contains("JOGAR | 25012 | " + distance + "m", home);
    }
}
