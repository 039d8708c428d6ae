/*
 * Plays the game through its scenes as a player would, one test per activity, using the static
 * Play helpers. Each test starts a fresh engine with chosen prefs, then clicks, types, presses
 * keys and runs frames. It then checks texts, objects, prefs and time scale. Tests that need the
 * online leaderboard run inside Play.WithServer, which serves on a free local port; the rest use
 * Play's default domain, which the menu treats as offline. Engine state and prefs are static and
 * shared, so the assembly runs tests one at a time and each Play.Start resets them.
 */
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing a player does, each started the way a player starts it.</summary>
public class JobTests
{
    /// <summary>
    /// Adds a leaderboard row straight to the server, outside the game, with user id "0". Wait
    /// blocks until the reply arrives, so the row exists before the menu asks for the board. The
    /// reply's status is not checked.
    /// </summary>
    static void Post(string domain, string user, int distance)
    {
        using var client = new HttpClient();
        client.PostAsync(domain + "/insert_leaderboard.php", new FormUrlEncodedContent(new[]
        {
            new System.Collections.Generic.KeyValuePair<string, string>("adduserid", "0"),
            new System.Collections.Generic.KeyValuePair<string, string>("addusername", user),
            new System.Collections.Generic.KeyValuePair<string, string>("adddistance", distance.ToString()),
        })).Wait();
    }

    [Fact]
    public void CreateAccount()
    {
        // WithServer starts a new server for this test alone, so no name is taken until the test
        // creates one.
        Play.WithServer(domain =>
        {
            Play.Start("GameMenu", domain);
            // Two frames let the menu hear from the server. Offline, the same label reads
            // "Connecting to server ..." (see RuleTests).
            Play.Frames(2);
            Assert.NotNull(Play.Find("CreateUserPanel"));
            Assert.Equal("Usernames can't be changed, make sure to pick what you want.", Play.Text("NotifConnection"));
            // Three letters is too short and fourteen is too long; RuleTests shows that thirteen
            // is accepted.
            Play.Do("type UsernameInput abc");
            Play.Do("click CreateButton");
            Assert.Equal("requires more than 4 characters!", Play.Text("NotifRed"));
            Play.Do("type UsernameInput abcdefghijklmn");
            Play.Do("click CreateButton");
            Assert.Equal("name is too long!", Play.Text("NotifRed"));
            Play.Do("type UsernameInput hermes");
            Play.Do("click CreateButton");
            Play.Frames(2);
            Assert.Null(Play.Find("CreateUserPanel"));
            Assert.Equal("hermes", PlayerPrefs.GetString("USERNAME"));

            // Start clears prefs, but the server keeps "hermes", so the same name is now refused
            // and the panel stays open.
            Play.Start("GameMenu", domain);
            Play.Do("type UsernameInput hermes");
            Play.Do("click CreateButton");
            Play.Frames(2);
            Assert.Equal("name has taken!", Play.Text("NotifRed"));
            Assert.NotNull(Play.Find("CreateUserPanel"));
        });
    }

    [Fact]
    public void Leaderboard()
    {
        Play.WithServer(domain =>
        {
            Post(domain, "ares", 40);
            Post(domain, "hermes", 300);
            // The player is ares, with a local best of 500 against the 40 posted to the server.
            Play.Start("GameMenu", domain, ("USERNAME", "ares"), ("BEST_DISTANCE", 500));
            Play.Frames(1);
            Assert.Equal("Online", Play.Text("StatusText"));
            Play.Do("click LeaderboardButton");
            Play.Frames(301);
            var rows = Play.Find("LeaderboardRows").transform;
            Assert.Equal(2, rows.childCount);
            var first = rows.GetChild(0);
            // Children 1 to 3 of a row hold the rank, name and distance texts. Ares ranks first
            // with 500m, the local best rather than the 40 posted, which puts it above hermes's
            // 300.
            Assert.Equal(new[] { "1", "ares", "500m" }, new[] { 1, 2, 3 }.Select(i => first.GetChild(i).GetComponent<TMPro.TMP_Text>().text));
            // Under child 4, the first row shows its first child and the second row its second.
            Assert.True(first.GetChild(4).GetChild(0).gameObject.activeSelf);
            Assert.NotEqual(Color.white, first.GetChild(0).GetComponent<Image>().color);
            var second = rows.GetChild(1);
            Assert.Equal("hermes", second.GetChild(2).GetComponent<TMPro.TMP_Text>().text);
            Assert.True(second.GetChild(4).GetChild(1).gameObject.activeSelf);
            Play.Do("click LeaderboardCloseButton");
            Assert.Null(Play.Find("LeaderboardPanel"));
            Play.Frames(300);
            Play.Do("click LeaderboardButton");
            Play.Frames(301);
            // rows is the transform fetched before closing. Still having two children after a
            // second opening means the reload replaced the rows instead of adding to them.
            Assert.Equal(2, rows.childCount);
            Play.NoExceptions();
        });
    }

    [Fact]
    public void MenuFiguresAndCheckpoints()
    {
        // PlayTutorial is unset, so the tutorial still blocks every level, including Level 1.
        Play.Start("GameMenu", prefs: new (string, object)[] { ("BEST_DISTANCE", 123), ("COINS", 45), ("LAST_LEVEL", 12) });
        Assert.Equal("123m", Play.Text("BestDistanceText"));
        Assert.Equal("45", Play.Text("CoinsText"));
        Assert.Equal("12", Play.Text("LastLevelText"));
        Assert.Equal("Let's play tutorial first ", Play.Text("LastCheckPointText"));
        Assert.False(Play.Get<Button>("Level1Button").enabled);
        Assert.Equal(0.2f, Play.Get<Image>("Level5Icon").color.a);

        // One frame after the pref is set, the menu reflects it. LAST_LEVEL 12 gives checkpoint
        // 10, the highest of 1, 5, 10, ... not above the last level, so Level 10 opens and Level
        // 15 stays shut.
        PlayerPrefs.SetInt("PlayTutorial", 2);
        Play.Frames(1);
        Assert.Equal("Last checkpoint at Level 10", Play.Text("LastCheckPointText"));
        Assert.True(Play.Get<Button>("Level10Button").enabled);
        Assert.False(Play.Get<Button>("Level15Button").enabled);
        // Choosing a checkpoint stores it as FIRST_LEVEL. The loading screen then starts at "0 %",
        // written with a space, unlike the later "67%".
        Play.Do("click Level10Button");
        Assert.Equal(10, PlayerPrefs.GetInt("FIRST_LEVEL"));
        Assert.Equal("0 %", Play.Text("LoadingText"));
    }

    [Fact]
    public void ChooseAndUnlockCharacter()
    {
        // The character costs 30000: 30500 coins leave 500 after buying, and RuleTests shows that
        // 29999 is not enough.
        Play.Start("GameMenu", prefs: ("COINS", 30500));
        Play.Do("click CharacterSlot1");
        Assert.Equal("RHINOFR GUARD", Play.Text("CharacterName"));
        Assert.NotNull(Play.Find("Slot1Selected"));
        Assert.Null(Play.Find("Slot0Selected"));
        // Play on a locked character opens a confirmation instead of loading, and Cancel dismisses
        // it.
        Play.Do("click PlayButton");
        Play.Do("click CancelButton");
        Play.Do("click UnlockButton");
        // The message quotes the player's coin balance, not the price.
        Assert.Equal("Your helmet is 30500. Do you want continue with buying?", Play.Text("ConfirmationMessage"));
        Play.Do("click BuyButton");
        Assert.Equal(1, PlayerPrefs.GetInt("RHINOFR_STATS"));
        Assert.Equal(500, PlayerPrefs.GetInt("COINS"));
        Assert.Null(Play.Find("Slot1Lock"));
        Play.Do("click UnlockedOkButton");
        Assert.Null(Play.Find("PriceTag1"));
        // Once RHINOFR_STATS marks the character as owned, Play saves the choice and shows the
        // loading background.
        Play.Do("click PlayButton");
        Assert.Equal(1, PlayerPrefs.GetInt("CHOOSED_CHARACTER"));
        Assert.NotNull(Play.Find("LoadingBackground"));
    }

    [Fact]
    public void LoadingScreen()
    {
        Play.Start("GameMenu", prefs: ("PlayTutorial", 2));
        Play.Do("click Level1Button");
        Play.Frames(63);
        // Partway through loading, the label shows a percentage, the bar has moved and the menu
        // music has faded to zero.
        Assert.Equal("67%", Play.Text("LoadingText"));
        Assert.True(Play.Get<Slider>("LoadingBar").value > 0f);
        Assert.True(Play.Get<AudioSource>("BackSound").volume <= 0f);
        Play.Until(() => Engine.loadedSceneName == "GamePlay", 10);
        Play.NoExceptions();
    }

    [Fact]
    public void SceneButtons()
    {
        // Nothing steers the player here, and each wait allows up to 2000 frames for the game-over
        // panel. Each button on that panel switches scene with no frame in between.
        Play.Start("GamePlay");
        Play.Until(() => Play.Find("GameOverPanel") != null, 2000);
        Play.Do("click RestartButton");
        Assert.Equal("GamePlay", Engine.loadedSceneName);
        Assert.Null(Play.Find("GameOverPanel"));
        Play.Until(() => Play.Find("GameOverPanel") != null, 2000);
        Play.Do("click TutorialButton");
        Assert.Equal("Tutorial", Engine.loadedSceneName);
        Play.Until(() => Play.Find("GameOverPanel") != null, 2000);
        Play.Do("click MenuButton");
        Assert.Equal("GameMenu", Engine.loadedSceneName);
    }

    [Fact]
    public void RateUsPrompt()
    {
        Play.Start("GameMenu", prefs: ("RateUs", 4));
        Assert.NotNull(Play.Find("RateUsPanel"));
        Play.Do("click RateButton");
        // Opening the store page shows up only as an OpenURL line on the console that Play.Start
        // set up.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", Play.Console.ToString());
        Play.Frames(20);
        Assert.Null(Play.Find("RateUsPanel"));
    }

    [Fact]
    public void FrameTimeOverlay()
    {
        Play.Start("GameMenu");
        Play.Frames(120);
        // 1000 ms / 60 = 16.67, shown to one decimal, is the only GUI label after 120 frames.
        Assert.Equal(new[] { "16.7 ms (60 fps)" }, Engine.guiLabels);
    }

    [Fact]
    public void RunAndJump()
    {
        Play.Start("GamePlay", prefs: ("CHOOSED_CHARACTER", 1));
        // Choosing character 1 puts its model at child 10 of Player.
        Assert.Equal("RhinofrGuard", Play.Find("Player").transform.GetChild(10).name);
        Play.Frames(60);
        var player = Play.Find("Player").transform;
        // Sixty frames carry the player about 10 units forward. The camera stays 8 behind,
        // compared to two decimal places.
        Assert.InRange(player.position.z, 9.5f, 10.5f);
        Assert.Equal(player.position.z - 8f, Play.Find("Main Camera").transform.position.z, 2);
        Play.Do("key W");
        Play.Frames(10);
        Assert.True(player.position.y > 1f);
        Play.Do("key W");
        Play.Frames(10);
        Play.Do("click JumpButton");
        // After two W presses and the on-screen jump button, currentJump stands at 2, and twenty
        // frames later the player is above y 4.
        Assert.Equal(2, Play.Player.currentJump);
        Play.Frames(20);
        Assert.True(player.position.y > 4f);
        Play.Frames(300);
        // At least four ground tiles lie ahead after 300 more frames, so tiles keep spawning in
        // front of the runner.
        Assert.True(Engine.ActiveObjects.Count(o => o.tag == "Ground" && o.transform.position.z > player.position.z) >= 4);
        // Running on the ground keeps no fall speed for the next drop.
        Assert.InRange(Play.Player.moveVector.y, -1f, 0f);
        Play.NoExceptions();
    }

    [Fact]
    public void LevelsCoinsAndSaving()
    {
        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 5));
        Assert.Equal(5, Play.Manager.dificultLevel);
        // Dodge keeps the player alive until the difficulty rises from 5 to 6, which is announced
        // as LEVEL 6.
        Play.Until(() => Play.Manager.dificultLevel == 6, 1200, Play.Dodge);
        Assert.Equal("LEVEL 6", Play.Text("LevelUpText"));
        int coins = Play.Manager.countCoin;
        Assert.True(coins > 0);
        // From here nothing dodges until the game-over panel appears. COINS was cleared by Start,
        // so the saved total equals this run's coins.
        Play.Until(() => Play.Find("GameOverPanel") != null, 3000);
        Assert.Equal(Play.Manager.countCoin, PlayerPrefs.GetInt("COINS"));
        Assert.Equal(6, PlayerPrefs.GetInt("LAST_LEVEL"));
        int best = PlayerPrefs.GetInt("BEST_DISTANCE");
        Assert.True(best >= 100);
        // One frame after returning to the menu, it shows the saved best distance and coins.
        Play.Do("click MenuButton");
        Play.Frames(1);
        Assert.Equal(best + "m", Play.Text("BestDistanceText"));
        Assert.Equal(PlayerPrefs.GetInt("COINS").ToString(), Play.Text("CoinsText"));
    }

    [Fact]
    public void EnemiesAndCards()
    {
        Play.Start("GamePlay");
        Play.Until(() => Play.Manager.countCoin > 0, 400);
        Assert.Contains(Engine.ActiveObjects, o => o.name == "BubbleText" && o.GetComponent<TMPro.TMP_Text>().text == "+1");
        // While the GIANT card is shown, time runs at 0.05. OK restores normal time, and forty
        // frames later the card object is gone.
        Play.Until(() => Play.Find("CardTitle") != null, 1500, Play.Dodge);
        Assert.Equal("GIANT", Play.Text("CardTitle"));
        Assert.Equal(0.05f, Time.timeScale);
        Play.Frames(125);
        Play.Do("click OkButton");
        Assert.Equal(1f, Time.timeScale);
        Play.Frames(40);
        Assert.Null(Play.Find("EnemyCard(Clone)"));
        Play.NoExceptions();
    }

    [Fact]
    public void Giants()
    {
        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 5));
        Play.Until(() => Play.Find("GiantNotif0") != null, 600, Play.Dodge);
        Play.Frames(1);
        // One frame after a giant warning appears, its text is a distance with one decimal and a
        // trailing m, such as 12.5m.
        Assert.Matches(@"^\d+\.\dm$", Play.Text("NotifText"));
        int coins = 0;
        // coins is saved before each frame. When the "+2" bubble first shows, coins still holds
        // the count from before the frame that made the bubble, so the total must be at least 2
        // higher.
        Play.Until(() => Engine.ActiveObjects.Any(o => o.name == "BubbleText" && o.GetComponent<TMPro.TMP_Text>().text == "+2"), 600,
            () => { coins = Play.Manager.countCoin; Play.Dodge(); });
        Assert.True(Play.Manager.countCoin >= coins + 2);
        Play.Until(() => !Engine.ActiveObjects.Any(o => o.name.StartsWith("GiantNotif")), 900, Play.Dodge);
        Play.Frames(1);
        var list = Play.Get<ListNotifiationsHorizontal>("NotifEnemies");
        // Once every giant warning is gone, the notification list's count and position are back to
        // 0.
        Assert.Equal((0, 0f), (list.listCount, list.newPos));

        Play.Start("GamePlay", prefs: ("FIRST_LEVEL", 5));
        var player = Play.Find("Player").transform;
        // Dodge(false) still jumps spikes but never giants, so this run ends with a giant's
        // HitBodyGiant within 1.5 units of the player along z.
        Play.Until(() => Play.Find("GameOverPanel") != null, 3000, () => Play.Dodge(false));
        Assert.Contains(Engine.ActiveObjects, o => o.tag == "HitBodyGiant" && System.Math.Abs(o.transform.position.z - player.position.z) < 1.5f);
    }

    [Fact]
    public void UltimateAttacks()
    {
        Play.Start("GamePlay", prefs: ("PlayTutorial", 2));
        Play.Frames(1);
        // With no character chosen, the ultimate button is ZeusButton.
        Assert.NotNull(Play.Find("ZeusButton"));
        Play.Until(() => Play.Player.coolDownUltimate >= 1f, 1500, Play.Dodge);
        Assert.Equal("ULTIMATE READY", Play.Text("UltimateReady"));
        Play.Until(() => Play.Count("Enemy") >= 3, 300, Play.Dodge);
        int coins = Play.Manager.countCoin;
        Play.Do("click ZeusButton");
        Play.Frames(30);
        // Within 30 frames, Zeus removes every enemy, pays more than 2 coins and hides the ready
        // text.
        Assert.Equal(0, Play.Count("Enemy"));
        Assert.True(Play.Manager.countCoin > coins + 2);
        Assert.Null(Play.Find("UltimateReady"));
        // Pressing the attack key again while the attack runs does not keep it going.
        float slowest = 1f;
        int frame = 0;
        // Space is pressed on frames 0, 12, ..., 144, thirteen times in all. slowest tracks only
        // frames after 90, and it must stay at 1.
        Play.Frames(150, () =>
        {
            if (frame++ % 12 == 0) Engine.PressKey(KeyCode.Space);
            Play.Dodge();
            if (frame > 90) slowest = System.Math.Min(slowest, Time.timeScale);
        });
        Assert.Equal(1f, slowest);
        Play.NoExceptions();
    }

    [Fact]
    public void EndOfTheGame()
    {
        Play.Start("GameMenu", prefs: new (string, object)[] { ("PlayTutorial", 2), ("LAST_LEVEL", 30) });
        Play.Do("click Level30Button");
        Play.Until(() => Engine.loadedSceneName == "GamePlay", 100);
        Assert.Equal(30, Play.Manager.dificultLevel);
        Play.Until(() => Play.Manager.dificultLevel == 31, 1200, Play.Dodge);
        Assert.Contains(Engine.ActiveObjects, o => o.name == "GroundLast(Clone)");
        // When endGamePlayer turns true, time slows to 0.2. When EndPanel appears, time is back to
        // 1, the player has fallen to y -7 or below and CURRENT_LEVEL holds 31.
        Play.Until(() => Play.Player.endGamePlayer, 1200, Play.Dodge);
        Assert.Equal(0.2f, Time.timeScale);
        Play.Until(() => Play.Find("EndPanel") != null, 1200);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Find("Player").transform.position.y <= -7f);
        Assert.Equal(31, PlayerPrefs.GetInt("CURRENT_LEVEL"));
        Play.NoExceptions();
    }

    [Fact]
    public void Tutorial()
    {
        Play.Start("GameMenu");
        Play.Do("click PlayButton");
        // With fresh prefs the tutorial is unplayed, so Play loads the Tutorial scene and sets
        // PlayTutorial to 1.
        Play.Until(() => Engine.loadedSceneName == "Tutorial", 100);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayTutorial"));
        Play.Frames(120);
        Assert.Equal(1, Play.Get<firstTutorial>("Tutorial").countTutorial);
        Assert.True(Play.Find("Player").transform.position.z > 15f);
        Play.NoExceptions();
    }
}
