/*
 * Checks the limits and failure paths beneath ordinary play: boundary values, offline behaviour,
 * level thresholds, and one-time or per-level rules. Each case reaches its rule directly by
 * starting a fresh scene through Play.Start with chosen prefs. It then runs frames, often steering
 * with Play.Dodge, and asserts on texts, object counts, prefs and time scale. Outside WithServer,
 * the game talks to Play's default domain, which it treats as offline.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that play rests on.</summary>
public class RuleTests
{
    [Fact]
    public void AccountNameLimitsAndOffline()
    {
        Play.WithServer(domain =>
        {
            Play.Start("GameMenu", domain);
            Play.Frames(2);
            // Thirteen letters, one fewer than the fourteen that JobTests rejects, is accepted and
            // saved.
            Play.Do("type UsernameInput abcdefghijklm");
            Play.Do("click CreateButton");
            Play.Frames(2);
            Assert.Equal("abcdefghijklm", PlayerPrefs.GetString("USERNAME"));
        });

        // With no server, the notice stays at "Connecting to server ...". Even a three-letter name
        // gets the internet message, so the connection check comes before the length check, and a
        // four-letter name is not saved.
        Play.Start("GameMenu");
        Play.Frames(2);
        Assert.Equal("Connecting to server ...", Play.Text("NotifConnection"));
        Play.Do("type UsernameInput abc");
        Play.Do("click CreateButton");
        Assert.Equal("Need internet connection.", Play.Text("NotifRed"));
        Play.Do("type UsernameInput abcd");
        Play.Do("click CreateButton");
        Play.Frames(2);
        Assert.Equal("", PlayerPrefs.GetString("USERNAME"));
        Assert.NotNull(Play.Find("CreateUserPanel"));
    }

    [Fact]
    public void LeaderboardOffline()
    {
        // Offline, the board shows its offline texts and adds no rows.
        Play.Start("GameMenu");
        Play.Do("click LeaderboardButton");
        Play.Frames(2);
        Assert.Equal("Offline", Play.Text("StatusText"));
        Assert.Equal("No internet connection.", Play.Text("LeaderboardLoadingText"));
        Assert.Equal("You need internet connection to update your rank!", Play.Text("NeedInternetText"));
        Assert.Equal(0, Play.Find("LeaderboardRows").transform.childCount);
    }

    [Fact]
    public void CheckpointThresholds()
    {
        (string label, string open, string closed)[] expected =
        {
            ("Last checkpoint at Level 1", "Level1Button", "Level5Button"),
            ("Last checkpoint at Level 5", "Level5Button", "Level10Button"),
            ("Last checkpoint at Level 25", "Level25Button", "Level30Button"),
            ("Last Game", "Level30Button", null),
        };
        // These are paired by index with expected. Last level 4 gives checkpoint 1 with Level 5
        // still shut, 9 gives 5, 29 gives 25, and 30 gives "Last Game" with nothing left to close.
        int[] lastLevels = { 4, 9, 29, 30 };
        for (int i = 0; i < lastLevels.Length; i++)
        {
            Play.Start("GameMenu", prefs: new (string, object)[] { ("PlayTutorial", 2), ("LAST_LEVEL", lastLevels[i]) });
            Assert.Equal(expected[i].label, Play.Text("LastCheckPointText"));
            Assert.True(Play.Get<Button>(expected[i].open).enabled);
            if (expected[i].closed != null) Assert.False(Play.Get<Button>(expected[i].closed).enabled);
        }
        // The menu from the last pass, with LAST_LEVEL 30, is still running. Play therefore starts
        // from level 30 and records COME_BACK as Normal.
        Play.Do("click PlayButton");
        Assert.Equal(30, PlayerPrefs.GetInt("FIRST_LEVEL"));
        Assert.Equal("Normal", PlayerPrefs.GetString("COME_BACK"));
    }

    [Fact]
    public void CharacterPriceLockAndFreeUnlock()
    {
        // 29999 coins is one short of the 30000 price, so the dialog offers the shop instead. Its
        // button opens StorePage, closes the dialog and spends nothing.
        Play.Start("GameMenu", prefs: ("COINS", 29999));
        Play.Do("click CharacterSlot1");
        Play.Do("click UnlockButton");
        Assert.Equal("Sorry, your helmet is not enough. Click on the shop to buy more.", Play.Text("ConfirmationMessage"));
        Assert.Equal("Shop", Play.Text("BuyLabel"));
        Play.Do("click BuyButton");
        Assert.NotNull(Play.Find("StorePage"));
        Assert.Null(Play.Find("Confirmation"));
        Assert.Equal(29999, PlayerPrefs.GetInt("COINS"));
        Assert.Equal(0, PlayerPrefs.GetInt("RHINOFR_STATS"));

        // Play on the still-locked character shows the locked message with no Buy button, and
        // nothing loads.
        Play.Do("click PlayButton");
        Assert.Equal("Rhinofire Guard is locked. Unlock this with your helmet!", Play.Text("ConfirmationMessage"));
        Assert.Null(Play.Find("BuyButton"));
        Assert.Null(Play.Find("LoadingBackground"));

        // CURRENT_LEVEL 15 alone unlocks the character at menu start, with no coins spent. The
        // character is then selected and UnlockedPanel is shown.
        Play.Start("GameMenu", prefs: ("CURRENT_LEVEL", 15));
        Assert.Equal(1, PlayerPrefs.GetInt("RHINOFR_STATS"));
        Assert.Equal("RHINOFR GUARD", Play.Text("CharacterName"));
        Assert.NotNull(Play.Find("UnlockedPanel"));
        Assert.Null(Play.Find("Slot1Lock"));
    }

    [Fact]
    public void SpawnScheduleByLevel()
    {
        Play.Start("GamePlay");
        // At level 1, 361 frames bring exactly one spike and no giant.
        Play.Frames(361);
        Assert.Equal(1, Play.Count("TRAP_CRYSTAL"));
        Assert.Empty(Engine.ActiveObjects.Where(o => o.GetComponent<EnemyGiant>() != null));

        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 10));
        Play.Frames(245);
        Assert.True(Engine.ActiveObjects.Count(o => o.GetComponent<EnemyGiant>() != null) >= 2);
        // Each level's own waves come in full: spikes at 10 and 20, giants at 15.
        Play.Until(() => Play.Count("TRAP_CRYSTAL") > 0, 500, Play.Dodge);
        Assert.InRange(Play.Count("TRAP_CRYSTAL"), 3, 7);
        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 20));
        Play.Until(() => Play.Count("TRAP_CRYSTAL") > 0, 500, Play.Dodge);
        Assert.InRange(Play.Count("TRAP_CRYSTAL"), 10, 14);
        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 15));
        Play.Until(() => Engine.ActiveObjects.Any(o => o.GetComponent<EnemyGiant>() != null), 500, Play.Dodge);
        Assert.InRange(Engine.ActiveObjects.Count(o => o.GetComponent<EnemyGiant>() != null), 3, 4);

        // Level 31 spawns no enemy, spike or giant in 500 frames.
        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 31));
        Play.Frames(500);
        Assert.Equal(0, Play.Count("Enemy") + Play.Count("TRAP_CRYSTAL"));
        Assert.Empty(Engine.ActiveObjects.Where(o => o.GetComponent<EnemyGiant>() != null));
    }

    [Fact]
    public void TilesFollowTheLevel()
    {
        foreach (var (level, prefix) in new[] { (1, "GroundEasy"), (5, "GroundMedium"), (10, "Ground") })
        {
            Play.Start("GamePlay", prefs: ("FIRST_LEVEL", level));
            Play.Frames(240);
            // The newest tile is the one furthest along z. Dropping "Thunder" and "(Clone)" from
            // its name lets a thunder variant count as the plain tile of its level.
            var newest = Engine.ActiveObjects.Where(o => o.tag == "Ground").OrderBy(o => o.transform.position.z).Last();
            Assert.Equal(prefix, newest.name.Replace("Thunder", "").Replace("(Clone)", ""));
        }
    }

    [Fact]
    public void SavePointKeepsTheBest()
    {
        // The stored best and last level are above anything this run reaches, so they stay as they
        // were. CURRENT_LEVEL records this run's level 1, and the run's coins are added to the 100
        // already held.
        Play.Start("GamePlay", prefs: new (string, object)[] { ("BEST_DISTANCE", 9999), ("LAST_LEVEL", 20), ("COINS", 100) });
        Play.Until(() => Play.Find("GameOverPanel") != null, 2000);
        Assert.Equal(9999, PlayerPrefs.GetInt("BEST_DISTANCE"));
        Assert.Equal(20, PlayerPrefs.GetInt("LAST_LEVEL"));
        Assert.Equal(1, PlayerPrefs.GetInt("CURRENT_LEVEL"));
        Assert.Equal(100 + Play.Manager.countCoin, PlayerPrefs.GetInt("COINS"));
    }

    [Fact]
    public void CardsShowOnce()
    {
        // With SHOW_NOTIF_ENEMY_1 already set, reaching level 2 brings no enemy card and no slow
        // motion.
        Play.Start("GamePlay", prefs: ("SHOW_NOTIF_ENEMY_1", 3));
        Play.Until(() => Play.Manager.dificultLevel == 2, 1200, Play.Dodge);
        Play.Frames(200, Play.Dodge);
        Assert.Null(Play.Find("EnemyCard(Clone)"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void JumpRulesByLevel()
    {
        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 10));
        // Thirty frames come first, and the jumps are spaced eight frames apart. Level 10 allows
        // four jumps with a countFly of 3.
        Play.Frames(30);
        for (int i = 0; i < 5; i++) { Play.Do("key W"); Play.Frames(8); }
        Assert.Equal(4, Play.Player.currentJump);
        Assert.Equal(3, Play.Player.countFly);

        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 20));
        Play.Frames(30);
        for (int i = 0; i < 8; i++) { Play.Do("key W"); Play.Frames(8); }
        // At level 20, eight presses stop at two jumps, yet the player still climbs above y 3.
        Assert.Equal(2, Play.Player.currentJump);
        Assert.True(Play.Find("Player").transform.position.y > 3f);

        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 31));
        Play.Frames(30);
        for (int i = 0; i < 5; i++) { Play.Do("key W"); Play.Frames(8); }
        Assert.Equal(2, Play.Player.currentJump);
    }

    [Fact]
    public void PoseidonFireballsAndEmptyMeter()
    {
        Play.Start("GamePlay", prefs: new (string, object)[] { ("PlayTutorial", 2), ("CHOOSED_CHARACTER", 1) });
        Play.Frames(1);
        Play.Do("click PoseidonButton");
        // Before the meter fills, the Poseidon button sets an upward speed of 11.
        Assert.Equal(11f, Play.Player.moveVector.y);
        Play.Until(() => Play.Player.coolDownUltimate >= 1f, 1500, Play.Dodge);
        Play.Until(() => Play.Count("Enemy") >= 3, 300, Play.Dodge);
        int coins = Play.Manager.countCoin;
        // Every coin comes with its "+N" bubble: one coin for each enemy removed.
        var bubbles = new System.Collections.Generic.HashSet<GameObject>();
        // Bubbles already on screen are left out. Track gathers new ones before each frame and
        // once more after the last frame, whose bubbles no later call would catch.
        var earlier = Engine.ActiveObjects.Where(o => o.name == "BubbleText").ToList();
        void Track() => bubbles.UnionWith(Engine.ActiveObjects.Where(o => o.name == "BubbleText"));
        Play.Do("key Space");
        Play.Frames(20, Track);
        Assert.Contains(Engine.ActiveObjects, o => o.name == "Fireball(Clone)");
        Play.Frames(60, Track);
        Track();
        Assert.Equal(0, Play.Count("Enemy"));
        Assert.True(Play.Manager.countCoin > coins + 2);
        bubbles.ExceptWith(earlier);
        // The numbers on the new bubbles must add up to the coins gained.
        Assert.Equal(Play.Manager.countCoin - coins, bubbles.Sum(b => int.Parse(b.GetComponent<TMPro.TMP_Text>().text)));
    }
}
