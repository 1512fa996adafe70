using System.Linq;
using CompleteProject;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes, "Home" and "Inception", in code from the real classes with blank
/// placeholder art, every field that the scripts read assigned, as a scene file would hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are the ones Play.Launch, GoNextScene and GoHome load; the tests check
    /// EngineHost.sceneName against them.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Home", BuildHome);
        EngineHost.RegisterScene("Inception", BuildInception);
    }

    static void BuildHome()
    {
        GameObject homePanel = Make("HomePanel");
        GameObject donationPanel = Make("DonationPanel");
        GameObject ui = Make("HomeUI");
        var intro = ui.AddComponent<IntroController>();
        intro.HomePanel = homePanel;
        intro.DonationPanel = donationPanel;
        var donation = ui.AddComponent<DonationController>();
        donation.HomePanel = homePanel;
        donation.IAPPanel = donationPanel;

        // Each Text, Image and Sprite field of HomeLocalization gets an object of its own name.
        var localization = ui.AddComponent<HomeLocalization>();
        localization.activeColor = Color.white;
        localization.deactiveColor = new Color(0.5f, 0.5f, 0.5f, 1);
        foreach (var field in typeof(HomeLocalization).GetFields())
        {
            if (field.FieldType == typeof(Text))
            {
                // The label starts with the field's name as its text; the tests expect the
                // localization to replace it at launch.
                field.SetValue(localization, Label(field.Name, homePanel, field.Name));
            }
            else if (field.FieldType == typeof(Image))
            {
                field.SetValue(localization, Make(field.Name, homePanel).AddComponent<Image>());
            }
            else if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(localization, EngineHost.BlankSprite(field.Name, 1, 1));
            }
        }

        GameObject sound = Make("SoundButton", homePanel);
        var soundController = sound.AddComponent<SoundController>();
        // The Image is set on the button as well, because the tests read the current sprite
        // through soundBtn.image.sprite.
        soundController.soundBtn = sound.AddComponent<Button>();
        soundController.soundBtn.image = sound.AddComponent<Image>();
        soundController.mute = EngineHost.BlankSprite("Mute", 1, 1);
        soundController.sound = EngineHost.BlankSprite("Sound", 1, 1);

        // The key must match the localization table; the tests expect "만든 사람들" or "Made by" once
        // the panel shows.
        Make("MadeBy", donationPanel).AddComponent<LocalizedText>().localizedKey = "MADEBY";
        // The Purchaser sits on a panel that is hidden from launch. The tests expect purchases
        // refused as "Not initialized" until DonationEnable shows the panel and a frame passes.
        donationPanel.AddComponent<Purchaser>();
        donationPanel.SetActive(false);
        Make("Social").AddComponent<SocialAPIController>();
    }

    /// <summary>
    /// The screen is 20 by 10 around the origin; the craft flies at x = -5, the score line stands at
    /// x = -3, and buildings rise from the floor at y = -5.
    /// </summary>
    static void BuildInception()
    {
        GameObject day = Make("DayBackground");
        // Both backgrounds are 20 by 10, the whole screen.
        SpriteRenderer dayArt = Art(day, "Day", 20, 10);
        day.AddComponent<BackgroundController>();
        GameObject night = Make("NightBackground");
        SpriteRenderer nightArt = Art(night, "Night", 20, 10);
        var dayController = night.AddComponent<DayController>();
        // The night art starts fully transparent, and dayAlpha is that same colour. By day the
        // night background is therefore invisible, and it fades to white at night.
        dayController.dayAlpha = nightArt.color = new Color(1, 1, 1, 0);
        dayController.nightAlpha = Color.white;
        dayController.stars = Make("Stars", night).AddComponent<ParticleSystem>();

        GameObject game = Make("GameController");
        game.tag = "GameController";
        var gameController = game.AddComponent<GameController>();
        game.AddComponent<AudioSource>();
        game.AddComponent<UnityAds>();
        // The tests expect this unit id in the "Interstitial ... shown" log line.
        game.AddComponent<AdMob>().adUnitIdForAndroid = "interstitial-unit";
        // The score line is at x = -3, two units ahead of the craft. Its 10-high collider spans
        // the whole screen, so every building's gate crosses it.
        GameObject scoreLine = Make("ScoreLine", game, -3);
        scoreLine.AddComponent<ScoreManager>();
        scoreLine.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 10);
        gameController.scoringAudioSource = Make("ScoringSound", game).AddComponent<AudioSource>();
        gameController.awakeAudioSource = Make("AwakeSound", game).AddComponent<AudioSource>();
        gameController.gameSpeed = 1;

        // The score label hangs at the root and starts at "0"; the tests expect it emptied on game
        // over.
        gameController.scoreText = Label("Score", null, "0");
        GameObject gameOver = Make("GameOverPanel");
        var gameOverLocalization = gameOver.AddComponent<GameOverLocalization>();
        gameOverLocalization.Question = Label("Question", gameOver);
        gameOverLocalization.YesBtn = Label("YesButton", gameOver);
        gameOverLocalization.HomeBtn = Label("HomeButton", gameOver);
        gameController.GameOverManager = gameOver;
        gameController.finalScoreText = Label("FinalScore", gameOver);
        gameController.topScoreText = Label("BestScore", gameOver);
        gameController.OpenYourEye = Make("OpenYourEye");
        Art(gameController.OpenYourEye, "OpenYourEye", 4, 1);
        gameController.OpenYourEye.AddComponent<Blinking>();
        gameController.ResumePanel = Make("ResumePanel");
        gameController.PauseButton = Make("PauseButton");
        gameController.PauseButton.AddComponent<Image>().sprite = EngineHost.BlankSprite("Pause", 1, 1);
        gameController.ResumeButton = Make("ResumeButton");
        gameController.ResumeButton.AddComponent<Image>().sprite = EngineHost.BlankSprite("Resume", 1, 1);

        // The craft starts at (-5, 0).
        GameObject player = Make("Player", null, -5);
        player.tag = "Player";
        SpriteRenderer playerArt = Art(player, "Craft", 1, 0.6f);
        var body = player.AddComponent<Rigidbody2D>();
        // The craft stays kinematic through the tutorial; the tests expect a dynamic body once the
        // run starts. With gravityScale 0.5 a released craft loses 0.5 × 9.81 ≈ 4.9 units/s of
        // upward speed each second.
        body.isKinematic = true;
        body.gravityScale = 0.5f;
        player.AddComponent<AudioSource>().enabled = false;
        player.AddComponent<Animator>();
        player.AddComponent<BoxCollider2D>();
        var playerController = player.AddComponent<PlayerController>();
        playerController.risingPower = 20;
        playerController.unrisingPower = 14;
        dayController.player = playerArt;

        var tutorial = Make("Tutorial").AddComponent<TutorialController>();
        tutorial.gameObject.AddComponent<Text>();
        tutorial.Player = player;
        tutorial.gameController = gameController;
        // The run starts on its own 3 seconds after launch: a test sees no music at 2.9 s and
        // music at 3.1 s.
        tutorial.limitTime = 3;

        GameObject spawner = Make("Spawner");
        var spawnController = spawner.AddComponent<SpawnController>();
        spawnController.ScoreLine = scoreLine;
        // Buildings move left at 5 units per second; a test sees 7.5 units covered in 1.5 s.
        spawnController.spawnSpeed = 5;
        gameController.spawnController = spawnController;
        spawner.AddComponent<StageSmoother>().gameController = gameController;
        var buildings = spawner.AddComponent<BuildingController>();
        spawnController.buildingController = buildings;
        buildings.Background = day;
        buildings.spawnController = spawnController;
        buildings.buildingsGap = 6;
        buildings.stage1 = new[] { Building("Building1A", 3), Building("Building1B", 3.5f) };
        buildings.stage2 = new[] { Building("Building2A", 4) };
        buildings.stage3 = new[] { Building("Building3A", 4.5f) };
        // Each layer's y is where its images stand, and each width is its art width. The floor
        // test expects consecutive floor images 20 apart, which is FloorA's and FloorB's width.
        buildings.backgroundAIMid = Layer("MidLayer", scoreLine, 1, ("MidA", 30), ("MidB", 30));
        buildings.backgroundAIFore = Layer("ForeLayer", scoreLine, -2, ("ForeA", 25), ("ForeB", 25));
        buildings.backgroundAIFloor = Layer("FloorLayer", scoreLine, -4, ("FloorA", 20), ("FloorB", 20));

        var airships = spawner.AddComponent<AirshipsController>();
        spawnController.airshipsController = airships;
        GameObject balloon = Airship("Balloon", 3, 1.2f);
        var swing = balloon.AddComponent<BalloonMovement>();
        swing.degree = 0.5f;
        swing.frequency = 1;
        swing.height = 3;
        GameObject wrightFlyer = Airship("WrightFlyer", 0, 1.5f);
        var flight = wrightFlyer.AddComponent<WrightFlyerMovement>();
        flight.interval = 2;
        flight.degree = 2;
        flight.rotationDegree = 15;
        GameObject missile = Airship("Missile", 4, 2);
        missile.AddComponent<MissileMovement>();
        GameObject kamikaze = Airship("Kamikaze", 4, 1.5f);
        kamikaze.AddComponent<KamikazeMovement>().space = 1;
        GameObject combo = Airship("Combo", 1, 1.2f);
        var formation = combo.AddComponent<ComboMovement>();
        formation.ComboJuniorUpper = Airship("ComboUpper", 0, 1.2f);
        formation.ComboJuniorCenter = Airship("ComboCenter", 0, 1.2f);
        formation.ComboJuniorLower = Airship("ComboLower", 0, 1.2f);
        formation.height = 3;
        // The same template object may appear in several stages.
        airships.stage1 = new[] { balloon, wrightFlyer };
        airships.stage2 = new[] { balloon, missile, kamikaze };
        // Keep this order: the tests pick stage3[0] as the balloon, stage3[2] as the missile and
        // stage3[3] as the kamikaze.
        airships.stage3 = new[] { balloon, wrightFlyer, missile, kamikaze, combo };

        GameObject sky = Make("Sky");
        var skyController = sky.AddComponent<SkyController>();
        gameController.skyController = skyController;
        var weather = sky.AddComponent<WeatherController>();
        weather.playerController = playerController;
        weather.snow = Make("Snow", sky).AddComponent<ParticleSystem>();
        weather.rain = Make("Rain", sky).AddComponent<ParticleSystem>();
        // The weather is drawn at multiples of 20 only; a test sees no change at 19 and a change
        // at 20, 40 and 60.
        weather.intervalScore = 20;
        Make("RainSound", sky).AddComponent<AudioSource>();
        skyController.dayController = dayController;
        skyController.weatherController = weather;
        playerController.weatherController = weather;
        var lightning = sky.AddComponent<LightningController>();
        lightning.snow = weather.snow.gameObject;
        lightning.DayBackground = dayArt;
        lightning.NightBackground = nightArt;

        GameObject trash = Make("TrashBasket");
        // The basket covers the 20 by 10 screen around the origin.
        trash.AddComponent<BoxCollider2D>().size = new Vector2(20, 10);
        trash.AddComponent<TrashBasket>().gameController = gameController;
        // The collider is 1 high, centred at -5.5, so its top edge is the screen floor at y = -5.
        GameObject floor = Make("Floor", null, 0, -5.5f);
        floor.tag = "Floor";
        floor.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);

        // These are hidden only after every reference to them is stored. The tests expect them to
        // appear only on game over or pause.
        gameOver.SetActive(false);
        gameController.OpenYourEye.SetActive(false);
        gameController.ResumePanel.SetActive(false);
        gameController.ResumeButton.SetActive(false);
    }

    /// <summary>
    /// A building template: a moving root, a wall standing on the floor that the craft must not
    /// touch, and a gate as high as the screen that the score line counts.
    /// </summary>
    static GameObject Building(string name, float height)
    {
        GameObject building = EngineHost.Prefab(name);
        building.AddComponent<Rigidbody2D>().isKinematic = true;
        building.AddComponent<BuildingMover>();
        // The wall stands on the floor. For height 3 its centre is 3 / 2 - 5 = -3.5, so it spans
        // -5 to -2.
        GameObject wall = Make("Wall", building, 0, height / 2 - 5);
        wall.tag = "Hurdle";
        Art(wall, name, 2, height);
        wall.AddComponent<BoxCollider2D>();
        GameObject gate = Make("Gate", building);
        gate.tag = "Building";
        // The gate is as wide as the wall and 10 high at the building's own y, so it covers the
        // full screen height.
        gate.AddComponent<BoxCollider2D>().size = new Vector2(2, 10);
        return building;
    }

    public static GameObject Airship(string name, float y, float relativeSpeed)
    {
        GameObject airship = EngineHost.Prefab(name);
        // The airship flies at height y; relativeSpeed goes to its mover.
        airship.transform.position = new Vector3(0, y, 0);
        airship.tag = "Hurdle";
        Art(airship, name, 1.5f, 0.8f);
        airship.AddComponent<Rigidbody2D>().isKinematic = true;
        airship.AddComponent<AirshipMover>().relativeSpeed = relativeSpeed;
        airship.AddComponent<BoxCollider2D>();
        return airship;
    }

    static BackgroundAI Layer(string name, GameObject scoreLine, float y, params (string name, float width)[] images)
    {
        var layer = Make(name).AddComponent<BackgroundAI>();
        layer.ScoreLine = scoreLine;
        // A test expects the layer's images to rotate after this many buildings.
        layer.stageNumber = 10;
        layer.Images = images.Select(i =>
        {
            GameObject image = EngineHost.Prefab(i.name);
            image.transform.position = new Vector3(0, y, 0);
            image.AddComponent<Rigidbody2D>().isKinematic = true;
            // The art is a child, made at its image's position, so it moves with the image.
            Art(Make(i.name + "Art", image), i.name, i.width, 3);
            return image;
        }).ToArray();
        return layer;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        // x and y are offsets from the parent's position, or from the origin when there is no
        // parent. For example, a wall under a building at the origin with height 3 lands at (0,
        // -3.5).
        go.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, 0);
        return go;
    }

    static SpriteRenderer Art(GameObject go, string sprite, float width, float height)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = EngineHost.BlankSprite(sprite, width, height);
        return renderer;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // With a null parent the label is made at the root, at the origin.
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
