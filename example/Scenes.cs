// The host's part of the engine: builds the scenes GameMenu, GamePlay and Tutorial from code, with the
// objects, names, tags, child order, prefabs and inspector values that the scripts look up.
// Art is a blank placeholder: no mesh, clip or controller carries data.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every scene from code: Register gives Engine one builder per scene name, and each builder
/// creates the objects, sets the inspector fields and marks prefab objects through Prefab.
/// </summary>
public static class Scenes
{
    /// <summary>The leaderboard server's address, handed to the scripts' domain fields.</summary>
    public static string domain = "";

    public static void Register()
    {
        Engine.AddScene("GameMenu", BuildMenu);
        // BuildGamePlay is also the first step of BuildTutorial, so both scenes share one layout.
        Engine.AddScene("GamePlay", () => BuildGamePlay());
        Engine.AddScene("Tutorial", BuildTutorial);
    }

    /// <summary>
    /// Creates a named object with a tag, optionally under a parent, and applies the active flag
    /// last; Host.Show skips an object that keeps the default tag Untagged and has no text.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        // False keeps the child's local transform as set, so positions assigned later, such as
        // Feet's, are relative to the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    /// <summary>
    /// Puts a TextMeshProUGUI on a new child; active false hides it, as with the LOCKED text and
    /// the medal labels.
    /// </summary>
    static TextMeshProUGUI Text(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Add<TextMeshProUGUI>(Obj(name, parent, active: active));
        t.text = text;
        return t;
    }

    /// <summary>
    /// A clickable object: an Image, a Button whose onClick runs the given action and, when a label
    /// is given, a child text named after the button plus Label, such as PlayButtonLabel; Host's
    /// click must name the button itself, since the label child has no Button.
    /// </summary>
    static GameObject Button(string name, GameObject parent, UnityAction onClick, string label = null)
    {
        var go = Obj(name, parent);
        Add<Image>(go);
        Add<Button>(go).onClick.AddListener(onClick);
        if (label != null) Text(name + "Label", go, label);
        return go;
    }

    /// <summary>
    /// When from is given, that object becomes the prefab and keeps its own name and tag; the name
    /// and tag arguments are then not applied.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", GameObject from = null)
    {
        var go = from ?? Obj(name, tag: tag);
        Engine.MarkAsset(go);
        return go;
    }

    static GameObject SoundPrefab(string name)
    {
        var go = Obj(name);
        Add<AudioSource>(go);
        return Prefab(name, from: go);
    }

    /// <summary>
    /// Center and size are in the object's local space; trigger true makes the box a trigger rather
    /// than a solid collider.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        var box = Add<BoxCollider>(go);
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Animator Animated(GameObject go) => Add<Animator>(go);

    // ---------------------------------------------------------------- GameMenu
    static void BuildMenu()
    {
        // A plain object with no Canvas component; it only serves as parent of the menu's UI
        // objects.
        var canvas = Obj("Canvas");

        // Loading screen and store page, both driven from the "GameManager" object.
        var manager = Obj("GameManager");
        // SettingsMenu and LoadingBarScript share the GameManager object, which SelectCharacter
        // later receives in its GameManager field.
        var settings = Add<SettingsMenu>(manager);
        var loading = Add<LoadingBarScript>(manager);
        // These are the same names Register gives the play and tutorial scenes.
        loading.LoadingSceneName = "GamePlay";
        loading.LoadingSceneTutorial = "Tutorial";
        loading.rightSideUi = Obj("RightSideUi", canvas);
        Animated(loading.rightSideUi);
        loading.leftSideUi = Obj("LeftSideUi", canvas);
        Animated(loading.leftSideUi);
        loading.loadingBackground = Obj("LoadingBackground", canvas);
        Animated(loading.loadingBackground);
        loading.loadingText = Text("LoadingText", loading.loadingBackground);
        loading.sliderBar = Add<Slider>(Obj("LoadingBar", loading.loadingBackground));
        // Background music loops and starts as soon as the menu is built.
        loading.backsound = Obj("BackSound");
        var music = Add<AudioSource>(loading.backsound);
        music.loop = true;
        music.Play();
        loading.startGameSound = Obj("StartGameSound");
        Add<AudioSource>(loading.startGameSound);
        // The store page starts hidden; SettingsMenu.storePageShow activates it and its Close
        // button deactivates it again.
        settings.storePage = Obj("StorePage", canvas, active: false);
        Text("StoreTitle", settings.storePage, "Store");
        Button("StoreCloseButton", settings.storePage, () => settings.storePage.SetActive(false), "Close");

        // Menu figures and checkpoints.
        var saving = Add<SavingData>(Obj("SavingData"));
        saving.distanceTextUI = Text("BestDistanceText", canvas);
        saving.coinsTextUI = Text("CoinsText", canvas);
        saving.lastLevel = Text("LastLevelText", canvas);
        saving.lastCheckPoint = Text("LastCheckPointText", canvas);

        // Entry builds one level entry: a button that runs the level opener and then
        // select.SelectButton, an icon and a label. For example, Entry("5", ...) gives Level5Entry
        // with Level5Button and the text Level 5, while level 30 is labeled Last Game.
        var select = Add<SelectCharacter>(Obj("SelectCharacter"));
        GameObject Entry(string level, Action open)
        {
            var entry = Obj("Level" + level + "Entry", canvas);
            Button("Level" + level + "Button", entry, () => { open(); select.SelectButton(); });
            Add<Image>(Obj("Level" + level + "Icon", entry));
            Text("Level" + level + "Label", entry, level == "30" ? "Last Game" : "Level " + level);
            return entry;
        }
        // Level 1 has its own field; buttonsLevel holds levels 5 to 30 in steps of 5, and each
        // opener receives its own level number.
        saving.buttonsLevel1 = Entry("1", () => saving.OpenFirstLevel(1));
        saving.buttonsLevel = new[]
        {
            Entry("5", () => saving.OpenFiveLevel(5)),
            Entry("10", () => saving.OpenTenLevel(10)),
            Entry("15", () => saving.OpenFiveteenLevel(15)),
            Entry("20", () => saving.OpenTwentyLevel(20)),
            Entry("25", () => saving.OpenTwentyFiveLevel(25)),
            Entry("30", () => saving.OpenLastGameLevel(30)),
        };
        // Play opens the last level with argument 0 and then, like the level buttons, calls
        // SelectButton.
        Button("PlayButton", canvas, () => { saving.OpenLastLevel(0); select.SelectButton(); }, "Play");
        Button("TutorialButton", canvas, saving.OpenTutorial, "Tutorial");

        // Characters: slots, models, details, confirmation and unlocked panels.
        select.amountCharacter = 2;
        select.GameManager = manager;
        select.NameChar = Text("CharacterName", canvas);
        // Model prefab names in slot order; GamePlay's CharacterList uses the same two names at
        // indices 0 and 1.
        string[] names = { "RhinoGuard", "RhinofrGuard" };
        // All three arrays have two entries, matching amountCharacter and the loop below.
        select.addedCharacterList = new GameObject[2];
        select.characterDisplay = new GameObject[2];
        select.characterDetail = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Copies i so that each slot's lambda keeps its own index; capturing i itself would
            // give every slot the value 2 once the loop ends.
            int n = i;
            var slot = Button("CharacterSlot" + i, canvas, () => select.selectCharacter(n));
            Obj("Slot" + i + "Portrait", slot);
            var card = Obj("Slot" + i + "Card", slot);
            Obj("Slot" + i + "Name", card);
            var badge = Obj("Slot" + i + "Badge", card);
            Obj("Slot" + i + "Icon", badge);
            // The LOCKED text is active only for slot 1, so slot 0 starts without it.
            Text("Slot" + i + "Lock", badge, "LOCKED", i == 1);
            Text("Slot" + i + "Selected", slot, "SELECTED");
            select.addedCharacterList[i] = slot;
            // This gives RhinoGuardModel and RhinofrGuardModel.
            select.characterDisplay[i] = Prefab(names[i] + "Model");
            var detail = Obj("CharacterDetail" + i, canvas);
            Text("Detail" + i + "Text", detail, i == 0 ? "Ultimate: Zeus's thunder" : "Ultimate: Poseidon's fireballs");
            select.characterDetail[i] = detail;
        }
        // Only slot 1's detail gets the price 30000 and an Unlock button that opens the purchase
        // confirmation; slot 0's price tag stays empty.
        Obj("PriceTag0", select.characterDetail[0]);
        var price = Obj("PriceTag1", select.characterDetail[1]);
        Text("PriceText", price, "30000");
        Button("UnlockButton", price, select.buyConfirmation, "Unlock");

        select.uiConfirmation = Obj("Confirmation", canvas);
        var box = Obj("ConfirmationBox", select.uiConfirmation);
        Obj("ConfirmationBackground", box);
        Obj("ConfirmationIcon", box);
        Text("ConfirmationMessage", box);
        var buttons = Obj("ConfirmationButtons", box);
        // Cancel and Buy take no label argument, so their texts are the explicit CancelLabel and
        // BuyLabel children.
        var cancel = Button("CancelButton", buttons, select.CancelConfirmation);
        Obj("CancelIcon", cancel);
        Text("CancelLabel", cancel, "Back");
        var buy = Button("BuyButton", buttons, select.BuyIt);
        Obj("BuyIcon", buy);
        Text("BuyLabel", buy, "Buy");
        select.uiUnlocked = Obj("UnlockedPanel", canvas);
        Text("UnlockedText", select.uiUnlocked, "New character unlocked!");
        Button("UnlockedOkButton", select.uiUnlocked, select.hideUiUnlocked, "Okay");
        select.effectBuydisplay = Prefab("BuyEffect");

        // Account and leaderboard.
        var account = Add<Create_Account>(Obj("CreateAccount"));
        var board = Add<LeaderboardManager>(Obj("Leaderboard"));
        // Both get the address Host took from its first argument, which is empty when none was
        // given.
        account.domain = domain;
        board.domain = domain;
        account.panelCreateUser = Obj("CreateUserPanel", canvas);
        Text("CreateUserTitle", account.panelCreateUser, "Create your username");
        // Host's type command fills this field by its object name, UsernameInput.
        account.inputFieldUsername = Add<TMP_InputField>(Obj("UsernameInput", account.panelCreateUser));
        account.notifRed = Text("NotifRed", account.panelCreateUser);
        account.notifConnection = Text("NotifConnection", account.panelCreateUser);
        account.buttonCreeate = Button("CreateButton", account.panelCreateUser, account.createButton, "Create");
        // clickSound sits on the create button with its own AudioSource, so a Host click plays the
        // clip on pointer down before createButton runs through onClick.
        var click = Add<clickSound>(account.buttonCreeate);
        click.audioSource = Add<AudioSource>(account.buttonCreeate);
        click.sound = new AudioClip();
        account.leaderboard = board;

        board.createaccount = account;
        board.NameUser = Text("NameUser", canvas);
        board.internetStatusUi = Obj("InternetStatus", canvas);
        Add<Image>(Obj("StatusIcon", board.internetStatusUi));
        Text("StatusText", board.internetStatusUi);
        Button("LeaderboardButton", canvas, board.showLeaderboard, "Leaderboard");
        board.warningIcon = Obj("LeaderboardWarning", canvas);
        Text("WarningText", board.warningIcon, "!");
        board.LeaderboardPanel = Obj("LeaderboardPanel", canvas);
        board.LeaderboardsPanel = Obj("LeaderboardRows", board.LeaderboardPanel);
        board.loadingImage = Obj("LeaderboardLoading", board.LeaderboardPanel);
        Obj("Spinner", board.loadingImage);
        Text("LeaderboardLoadingText", board.loadingImage);
        board.needInternetText = Text("NeedInternetText", board.LeaderboardPanel);
        Button("LeaderboardCloseButton", board.LeaderboardPanel, board.hideLeaderboard, "Close");
        // The row template is built outside the canvas with the tag ListUserLeaderboard. Its three
        // medal texts start hidden, and it becomes the ListUsers prefab under the name UserRow.
        var row = Obj("UserRow", tag: "ListUserLeaderboard");
        Add<Image>(Obj("RowBackground", row));
        Text("Rank", row);
        Text("Name", row);
        Text("Distance", row);
        var medals = Obj("Medals", row);
        Text("Gold", medals, "gold medal", false);
        Text("Silver", medals, "silver medal", false);
        Text("Bronze", medals, "bronze medal", false);
        board.ListUsers = Prefab("UserRow", from: row);

        // Rate-us prompt, scene buttons' target, frame time.
        var rate = Add<RateUs>(Obj("RateUs"));
        rate.RateUsPanelUI = Obj("RateUsPanel", canvas);
        Text("RateUsText", rate.RateUsPanelUI, "Enjoying the game? Rate us!");
        Button("RateButton", rate.RateUsPanelUI, rate.giveRate, "Rate");
        Button("LaterButton", rate.RateUsPanelUI, rate.cancelRate, "Later");
        Add<SceneManagement>(Obj("SceneManagement"));
        Add<FPSDisplay>(Obj("FPSDisplay"));
    }

    // ---------------------------------------------------------------- GamePlay
    static GameObject Bubble()
    {
        // The point bubble uses world-space TextMeshPro, which is a TMP_Text, so Host.Show prints
        // its text; one bubble prefab is shared by the fireball, the player, the foot soldier and
        // the giant.
        var bubble = Obj("PointBubble");
        var inner = Obj("BubbleCanvas", bubble);
        Add<TextMeshPro>(Obj("BubbleText", inner));
        return Prefab("PointBubble", from: bubble);
    }

    /// <summary>
    /// A ground tile tagged Ground whose solid box starts at the tile's origin. For length 20 the
    /// box is centered at z 10 and spans z 0 to 20; at y -1.5 with height 1, its top lies at y -1.
    /// </summary>
    static GameObject Tile(string name, float length, bool thunder, GameObject thunderEffect, GameObject thunderEffect2)
    {
        var tile = Obj(name, tag: "Ground");
        Box(tile, new Vector3(0f, -1.5f, length / 2f), new Vector3(6f, 1f, length), false);
        if (thunder)
        {
            // The thunder pickup sits mid-tile, at local z 10 for a 20-unit tile, as a 1 by 2 by 1
            // trigger.
            var item = Obj("ItemThunder", tile);
            item.transform.localPosition = new Vector3(0f, 0f, length / 2f);
            Box(item, Vector3.zero, new Vector3(1f, 2f, 1f), true);
            var pickup = Add<ItemThunder>(item);
            pickup.thunderEffect = thunderEffect;
            pickup.thunderEffect2 = thunderEffect2;
            pickup.fillPower = 0.5f;
        }
        return Prefab(name, from: tile);
    }

    /// <summary>Builds GamePlay; the Tutorial scene is the same with a firstTutorial object.</summary>
    public static void BuildGamePlay()
    {
        var canvas = Obj("Canvas");
        var bubble = Bubble();
        var jumpEffect = Prefab("JumpEffect");
        var hitEffect = Prefab("HitEffect");

        // Player and its children, in the order PlayerMotor reads them.
        var player = Obj("Player", tag: "Player");
        // The player starts at z 2; GameManager and CameraFollow both measure from this position
        // in their Start.
        player.transform.position = new Vector3(0f, 0f, 2f);
        Add<CharacterController>(player);
        var character = Add<mycharacter>(player);
        // The fireball is built at the root, then becomes a prefab that fireballTty and
        // PlayerMotor both reference.
        var fireball = Obj("Fireball");
        var body = Add<Rigidbody>(fireball);
        body.mass = 1f;
        Box(fireball, Vector3.zero, new Vector3(1f, 1f, 1f), true);
        var fireballMotor = Add<fireballMotor>(fireball);
        fireballMotor.effectDestroy = Prefab("ExplodeEffect");
        fireballMotor.effectHit = hitEffect;
        fireballMotor.bublePoint = bubble;
        fireballMotor.soundExplode = SoundPrefab("ExplodeSound");
        Prefab("Fireball", from: fireball);
        // CharacterList holds Zeus then Poseidon, the order the menu's slots use; only the
        // Poseidon model carries fireballTty.
        var zeus = Prefab("RhinoGuard");
        var poseidon = Obj("RhinofrGuard");
        Add<fireballTty>(poseidon).fireball = fireball;
        character.CharacterList = new[] { zeus, Prefab("RhinofrGuard", from: poseidon) };
        character.parentChar = player.transform;
        character.animController = new RuntimeAnimatorController();
        character.animAvatar = new Avatar();
        // The children created below keep their creation order, Shield first and Feet last;
        // inserting or reordering one shifts the position of every child after it.
        var motor = Add<PlayerMotor>(player);

        // The shield is a trigger tagged Shield, 2 by 2.5 by 2, around the player.
        var shield = Obj("Shield", player, "Shield");
        Animated(shield);
        Box(shield, Vector3.zero, new Vector3(2f, 2.5f, 2f), true);
        Obj("Body", player);
        Obj("Trail", player);
        var wings = Obj("Wings", player);
        Animated(Obj("WingsZeus", wings));
        Animated(Obj("WingsPoseidon", wings));
        // SuperSpeedEffect and UltimateReady start inactive; the other children start active.
        Obj("SuperSpeedEffect", player, active: false);
        Obj("Aura", player);
        Obj("Glow", player);
        Add<TextMeshPro>(Obj("UltimateReady", player, active: false)).text = "ULTIMATE READY";
        Add<CloudBurnPoint>(Obj("StormCloudEffect", player));
        var feet = Obj("Feet", player);
        // Feet sit 1 unit below the player's origin, at world y -1 while the player is at y 0,
        // which is the top of every ground tile's box.
        feet.transform.localPosition = new Vector3(0f, -1f, 0f);
        Box(feet, Vector3.zero, new Vector3(0.8f, 0.4f, 0.8f), true);
        // jumpDust and PlayerMotor share the JumpEffect prefab.
        Add<jumpDust>(feet).jumpEffect = jumpEffect;

        motor.jumpEffect = jumpEffect;
        motor.litleJumpEffect = Prefab("LittleJumpEffect");
        motor.runEffect = Prefab("RunDust");
        motor.superRunEffect = Prefab("SuperRunDust");
        motor.thunderEffect = Prefab("ThunderStrike");
        motor.soundThunder = SoundPrefab("ThunderSound");
        motor.lightUltimate = Prefab("UltimateLight");
        motor.soundFireball = SoundPrefab("FireballSound");
        motor.bublePoint = bubble;
        motor.fireball = fireball;
        motor.durationShield = 5f;
        motor.superSpeed = 5f;
        motor.superSpeedDuration = 5f;
        motor.attackDuration = 5f;
        motor.decreaseSpeed = -3f;
        motor.canFly = 5;
        // Both ultimate buttons start hidden. Index 0 is Zeus and index 1 is Poseidon in the
        // button, meter and READY arrays, the same order as CharacterList.
        var zeusButton = Button("ZeusButton", canvas, motor.zeusUltimate, "Zeus");
        var poseidonButton = Button("PoseidonButton", canvas, motor.fireBallUltimate, "Poseidon");
        zeusButton.SetActive(false);
        poseidonButton.SetActive(false);
        motor.unltimateButtons = new[] { zeusButton, poseidonButton };
        motor.countDownUltimateUI = new[] { Add<Image>(Obj("ZeusMeter", zeusButton)), Add<Image>(Obj("PoseidonMeter", poseidonButton)) };
        motor.countDownUltimateUIAnim = new[] { Text("ZeusReady", zeusButton, "READY").gameObject, Text("PoseidonReady", poseidonButton, "READY").gameObject };
        var spell = Obj("SpellBadge", canvas);
        // The spell badge has four parts, then SpellCharges as its fifth child, which holds the
        // ChargesOn text and the ChargesOff message.
        for (int i = 0; i < 4; i++) Obj("SpellPart" + i, spell);
        var charges = Obj("SpellCharges", spell);
        Text("ChargesText", Obj("ChargesOn", charges));
        Text("ChargesOff", charges, "no charges left");
        motor.haveSpell.Add(spell);

        // CameraFollow takes its offset from this start: (0, 5, -6) minus the player's (0, 0, 2)
        // is (0, 5, -8), so the camera stays 8 units behind the player in z.
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0f, 5f, -6f);
        Add<CameraShake>(camera);
        Add<CameraFollow>(camera);

        Animated(Obj("PointKilled", canvas));
        var sounds = Obj("Sounds");
        // The AudioSource sits on the same object because SoundManager's Awake takes it with
        // GetComponent.
        Add<AudioSource>(sounds);
        var soundManager = Add<SoundManager>(sounds);
        soundManager.jumpSound = new AudioClip();
        soundManager.runSound = new AudioClip();
        soundManager.deadSound = new AudioClip();
        Animated(Obj("distanceGiantText", canvas));

        var notifs = Obj("NotifEnemies", canvas, "NotifEnemies");
        var list = Add<ListNotifiationsHorizontal>(notifs);
        var notif = Obj("GiantNotif");
        Obj("NotifBackground", notif);
        Text("NotifText", notif);
        Obj("GiantIcon", notif, active: false);
        Obj("OtherIcon", notif);
        list.notificationEnemies = Prefab("GiantNotif", from: notif);
        // GameObjectName equals the prefab's name GiantNotif; the prefab's giant icon starts
        // hidden.
        list.maxList = 3;
        list.ButtonKey = "n";
        list.GameObjectName = "GiantNotif";

        // Run manager: levels and panels, spawns, ground.
        var manager = Obj("GameManager");
        var gm = Add<GameManager>(manager);
        var scenes = Add<SceneManagement>(Obj("SceneManagement"));
        // The panels are built active; GameManager's Awake hides all three.
        gm.levelUpPanelUI = Obj("LevelUpPanel", canvas);
        gm.levelUpText = Text("LevelUpText", gm.levelUpPanelUI);
        gm.gameOverPanel = Obj("GameOverPanel", canvas);
        Text("GameOverText", gm.gameOverPanel, "GAME OVER");
        // The panel buttons call the scene's own SceneManagement: restart, menu and tutorial after
        // game over, play again and menu at the end.
        Button("RestartButton", gm.gameOverPanel, scenes.RestartGame, "Restart");
        Button("MenuButton", gm.gameOverPanel, scenes.MenuGame, "Menu");
        Button("TutorialButton", gm.gameOverPanel, scenes.TutorialGame, "Tutorial");
        gm.endPanel = Obj("EndPanel", canvas);
        Text("EndText", gm.endPanel, "THE END");
        Button("PlayAgainButton", gm.endPanel, scenes.PlayGame, "Play again");
        Button("EndMenuButton", gm.endPanel, scenes.MenuGame, "Menu");

        var spawn = Add<EnemySpawn>(manager);
        // The foot soldier template has the tag Enemy, layer 11, a CharacterController and a
        // trigger box 1.2 by 2 by 1.2.
        var enemy = Obj("FootSoldier", tag: "Enemy");
        enemy.layer = 11;
        Add<CharacterController>(enemy);
        Box(enemy, Vector3.zero, new Vector3(1.2f, 2f, 1.2f), true);
        Add<EnemyMotor>(enemy).maxSpeed = 3f;
        var point = Add<EnemyPoint>(enemy);
        point.deadEffect = hitEffect;
        var deadSound = Obj("EnemyDeadSound");
        // The dead-sound prefab carries EnemySound with one blank clip.
        Add<EnemySound>(deadSound).hitEnemySounds = new[] { new AudioClip() };
        point.deadSound = Prefab("EnemyDeadSound", from: deadSound);
        point.bublePoint = bubble;
        spawn.enemy = Prefab("FootSoldier", from: enemy);

        // The giant floats at y 5: its body reaches the ground, its head is above a double jump's start.
        var giant = Obj("Giant");
        // A capsule of height 6 centered 3 below the giant spans local y -6 to 0, which is world y
        // -1 to 5 at the height of 5 given above, so its bottom meets the ground top at y -1.
        var giantBody = Add<CharacterController>(giant);
        giantBody.height = 6f;
        giantBody.radius = 1f;
        giantBody.center = new Vector3(0f, -3f, 0f);
        var giantScript = Add<EnemyGiant>(giant);
        giantScript.deadEffect = Prefab("GiantDeadEffect");
        giantScript.deadSound = SoundPrefab("GiantDeadSound");
        giantScript.bublePoint = bubble;
        // The head trigger spans local y -3 to 3, world 2 to 8; the body trigger spans local -6 to
        // -3, world -1 to 2.
        Box(Obj("GiantHead", giant, "HitHeadGiant"), Vector3.zero, new Vector3(2f, 6f, 1f), true);
        Box(Obj("GiantBody", giant, "HitBodyGiant"), new Vector3(0f, -4.5f, 0f), new Vector3(2f, 3f, 1f), true);
        spawn.giantEnemy = Prefab("Giant", from: giant);

        // The spike and the flying sword share the tag TRAP_CRYSTAL; the spike's box rises from y
        // 0.2 to 1.6.
        var spike = Obj("Spike", tag: "TRAP_CRYSTAL");
        Box(spike, new Vector3(0f, 0.9f, 0f), new Vector3(1.5f, 1.4f, 0.6f), true);
        spawn.spikeToSpawn = Prefab("Spike", from: spike);
        spawn.cloudToSpawn = Prefab("BlackCloud");
        var sword = Obj("FlyingSword", tag: "TRAP_CRYSTAL");
        Box(sword, Vector3.zero, new Vector3(1f, 0.5f, 2f), true);
        Add<BirdMotor>(sword);
        spawn.birdToSpawn = Prefab("FlyingSword", from: sword);

        spawn.parentNotifEnemyDesc = Obj("EnemyCards", canvas);
        // In the enemy card template every icon except GiantCardIcon starts hidden, and OkButton
        // carries a Button.
        var cardObj = Obj("EnemyCard");
        Animated(cardObj);
        Add<AudioSource>(cardObj);
        Obj("CardBackground", cardObj);
        Obj("CardFrame", cardObj);
        Text("CardTitle", cardObj);
        Text("CardBody", cardObj);
        var icons = Obj("CardIcons", cardObj);
        Obj("SwordIcon", icons, active: false);
        Obj("ShieldIcon", icons, active: false);
        Obj("CloudIcon", icons, active: false);
        Obj("GiantCardIcon", icons);
        var ok = Obj("OkButton", cardObj);
        Add<Button>(ok);
        Text("OkLabel", ok, "OK");
        spawn.notifEnemyDesc = Prefab("EnemyCard", from: cardObj);

        var ground = Add<GroundManager>(manager);
        var pickupEffect = SoundPrefab("ThunderPickupEffect");
        var pickupEffect2 = Prefab("ThunderPickupEffect2");
        // Each tier pairs a plain tile with a thunder tile, all 20 units long to match tileLength.
        ground.groundPrefabsEasy = new[] { Tile("GroundEasy", 20f, false, pickupEffect, pickupEffect2), Tile("GroundEasyThunder", 20f, true, pickupEffect, pickupEffect2) };
        ground.groundPrefabsMedium = new[] { Tile("GroundMedium", 20f, false, pickupEffect, pickupEffect2), Tile("GroundMediumThunder", 20f, true, pickupEffect, pickupEffect2) };
        ground.groundPrefabs = new[] { Tile("Ground", 20f, false, pickupEffect, pickupEffect2), Tile("GroundThunder", 20f, true, pickupEffect, pickupEffect2) };
        // The last tile: 40 units of ground, the end wall, then a gap to fall into.
        var last = Obj("GroundLast", tag: "Ground");
        // The floor spans z 0 to 40; the wall trigger spans z 40 to 41 and stands 10 units tall
        // around y 0.
        Box(last, new Vector3(0f, -1.5f, 20f), new Vector3(6f, 1f, 40f), false);
        var wall = Obj("WallEnd", last, "WALL_END");
        Box(wall, new Vector3(0f, 0f, 40.5f), new Vector3(6f, 10f, 1f), true);
        ground.groundLastPrefabs = Prefab("GroundLast", from: last);
        ground.tileLength = 20f;
        ground.amnTilesOnScreen = 6;
        ground.safeZone = 30f;

        // The jump button's OnJump is a UnityEvent whose only listener is PlayerMotor.Jump.
        Add<JumpButton>(Obj("JumpButton", canvas)).OnJump = Jump(motor);
        Add<FPSDisplay>(Obj("FPSDisplay"));
    }

    static UnityEvent Jump(PlayerMotor motor)
    {
        var onJump = new UnityEvent();
        onJump.AddListener(motor.Jump);
        return onJump;
    }

    static void BuildTutorial()
    {
        BuildGamePlay();
        // firstTutorial is added last, after every GamePlay object exists.
        Add<firstTutorial>(Obj("Tutorial"));
    }
}
