/*
 * Tests of the Inception scene's play: tutorial, lift, stage choice, buildings and scoring,
 * airships, night and weather, background layers, game over, pause, ads and the end-of-round
 * screens. Time passes only through Play.Wait, which runs seconds divided by the frame time in
 * frames, so the time windows below bound when an event happens. Play.StartRun freezes the craft
 * as a kinematic body so that only the world moves, Play.SetScore sets the score through
 * reflection, and objects are found by name. The Weather helper reseeds UnityEngine.Random so that
 * the scoring call draws a chosen weather.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class InceptionTests
{
    /// <summary>
    /// The music on the GameController's object is used as the sign that a run has started.
    /// </summary>
    static bool Playing() => Play.Find<GameController>().GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void TutorialBlinksTapTextAndStartsAfterLimitTimeOrOnATouch()
    {
        Play.Launch("Inception");
        Assert.Equal("탭하여 날기", Play.Text("Tutorial"));
        // During the tutorial the craft drifts only slightly upward, between 0.01 and 0.1 after
        // half a second.
        Play.Wait(0.5f);
        Assert.InRange(Play.Object("Player").transform.position.y, 0.01f, 0.1f);
        Play.Wait(2.4f);
        // The run is not started at 2.9 s but is by 3.1 s, so the tutorial's time limit falls
        // between the two.
        Assert.False(Playing());
        Play.Wait(0.2f);
        Assert.True(Playing());
        Assert.NotEmpty(Play.Active("Building1A").Concat(Play.Active("Building1B")));
        Assert.False(Play.Object("Player").GetComponent<Rigidbody2D>().isKinematic);

        Play.Launch("Inception");
        // A touch starts the run within one frame instead, and the tutorial object is hidden
        // within half a second.
        Play.Hold(true);
        EngineHost.Frame();
        Assert.True(Playing());
        Play.Wait(0.5f);
        Assert.Empty(Play.Active("Tutorial"));
    }

    [Fact]
    public void HeldTouchLiftsTheCraftLessInBadWeatherAndItFallsWhenReleased()
    {
        Play.Launch("Inception");
        var player = Play.Find<PlayerController>();
        var body = player.GetComponent<Rigidbody2D>();
        Play.Hold(true);
        Play.Wait(0.1f);
        // Lift is measured as the change in vertical velocity over 0.3 s of holding, with the
        // first 0.1 s skipped.
        float before = body.velocity.y;
        Play.Wait(0.3f);
        float sunnyLift = body.velocity.y - before;
        Assert.True(sunnyLift > 0);
        // The body's rotation follows its vertical velocity to within 0.2.
        Assert.InRange(body.velocity.y - body.rotation, 0, 0.2f);
        float released = body.velocity.y;
        Play.Hold(false);
        Play.Wait(0.3f);
        // Once released only gravity acts: over 0.3 s velocity drops by 0.3 × 9.81 × gravityScale,
        // e.g. 2.943 for a scale of 1, checked to 2 decimals.
        Assert.Equal(released - 0.3f * 9.81f * body.gravityScale, body.velocity.y, 2);

        // Bad weather clears the animator's sunny flag, and the lift over the same 0.3 s must be
        // at least 0.1 yet at least 0.1 below the sunny lift.
        player.CheckSunny(false);
        Assert.False(player.anim.GetBool("sunny"));
        before = body.velocity.y;
        Play.Hold(true);
        Play.Wait(0.3f);
        Assert.InRange(body.velocity.y - before, 0.1f, sunnyLift - 0.1f);
        player.CheckSunny(true);
        Assert.True(player.anim.GetBool("sunny"));
    }

    [Fact]
    public void StageFollowsTheScoreAndIsDrawnInTheSmoothingRanges()
    {
        Play.Launch("Inception");
        GameObject[] one = { new GameObject("one") }, two = { new GameObject("two") }, three = { new GameObject("three") };
        // Each call sets the score, draws 100 objects and returns the distinct names sorted
        // alphabetically; that order is why 120 gives "three,two". A mixed band that drew only one
        // name in 100 tries would fail.
        string Stages(int score)
        {
            Play.SetScore(score);
            return string.Join(",", Enumerable.Range(0, 100).Select(_ => StageSmoother.ChooseObject(one, two, three).name).Distinct().OrderBy(n => n));
        }
        // Scores 69, 95 and 131 lie in pure bands, while 75 and 120 lie in the smoothing ranges
        // that mix two stages.
        Assert.Equal("one", Stages(69));
        Assert.Equal("one,two", Stages(75));
        Assert.Equal("two", Stages(95));
        Assert.Equal("three,two", Stages(120));
        Assert.Equal("three", Stages(131));
    }

    [Fact]
    public void BuildingsComeAtIntervalsMoveLeftAndGoBackToTheirPoolOffScreen()
    {
        Play.StartRun();
        // Right after the start exactly one building is active.
        GameObject building = EngineHost.sceneObjects.Single(o => o.activeSelf && o.GetComponent<BuildingMover>() != null);
        float spawnX = building.transform.position.x;
        Play.Wait(1.5f);
        // It moves 7.5 units in 1.5 s, i.e. 5 units per second, checked to one decimal.
        Assert.Equal(spawnX - 7.5f, building.transform.position.x, 1);
        Assert.Single(EngineHost.sceneObjects, o => o.activeSelf && o.GetComponent<BuildingMover>() != null);
        Play.Wait(0.2f);
        // The second building appears between 1.5 s and 1.7 s.
        Assert.Equal(2, EngineHost.sceneObjects.Count(o => o.activeSelf && o.GetComponent<BuildingMover>() != null));
        Play.Wait(3);
        // By 4.7 s the first building is off screen, inactive and set back to x = 11.
        Assert.False(building.activeSelf);
        Assert.Equal(11, building.transform.position.x);
    }

    [Fact]
    public void BuildingPassingTheScoreLineAddsAPoint()
    {
        Play.StartRun();
        // The first point comes between 2.9 s and 3.1 s, with the score text and the scoring sound
        // following it.
        Play.Wait(2.9f);
        Assert.Equal(0, ScoreManager.score);
        Play.Wait(0.2f);
        Assert.Equal((1, "1"), (ScoreManager.score, Play.Text("Score")));
        Assert.True(Play.Object("ScoringSound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AirshipsComeFromScoreThreeToMeetTheirBuildingAtTheScoreLine()
    {
        Play.StartRun();
        var airships = Play.Find<AirshipsController>();
        // testFlight makes the controller spawn only testAirShip, here stage3[0], the balloon.
        airships.testFlight = true;
        airships.testAirShip = airships.stage3[0];
        Play.Wait(1.7f);
        // At score 0 no airship comes within 1.7 s.
        Assert.Empty(Play.Active("Balloon"));

        Play.SetScore(3);
        GameObject balloon = null;
        // Up to 300 frames are run until a balloon exists and has reached x = -3; a building must
        // then be within 0.2 of that same x.
        for (int i = 0; i < 300 && (balloon == null || balloon.transform.position.x > -3); i++)
        {
            EngineHost.Frame();
            balloon ??= Play.Active("Balloon").FirstOrDefault();
        }
        Assert.Contains(EngineHost.sceneObjects, o => o.activeSelf && o.GetComponent<BuildingMover>() != null && Math.Abs(o.transform.position.x + 3) < 0.2f);

        airships.testAirShip = airships.stage3[2];
        // Spawning stage3[2] directly launches a missile after some delay within the 1.5 s wait.
        airships.Spawn(new Vector2(2, 3));
        Play.Wait(1.5f);
        GameObject missile = Play.Active("Missile").Single();
        Vector2 toCraft = Play.Object("Player").transform.position - missile.transform.position;
        Vector2 velocity = missile.GetComponent<Rigidbody2D>().velocity;
        // The 2D cross product of the missile's velocity and the line to the craft is zero to 2
        // decimals, so the missile heads straight at the craft, and leftward.
        Assert.Equal(0, velocity.x * toCraft.y - velocity.y * toCraft.x, 2);
        Assert.True(velocity.x < 0);

        // An airship that only the first stages name gets a pool too.
        GameObject glider = Scenes.Airship("Glider", 0, 1);
        // The holder stays inactive while the stage arrays are assigned and is activated
        // afterwards, so the controller starts with them in place.
        var holder = new GameObject("EarlyAirships");
        holder.SetActive(false);
        var early = holder.AddComponent<AirshipsController>();
        early.stage1 = early.stage2 = new[] { glider };
        early.stage3 = airships.stage3;
        holder.SetActive(true);
        early.Spawn(new Vector2(2, 3));
        Play.Wait(0.5f);
        Assert.Single(Play.Active("Glider"));
    }

    [Fact]
    public void KamikazeGlidesTowardTheRoofThenDivesOnce()
    {
        Play.StartRun();
        Play.SetScore(3);
        var airships = Play.Find<AirshipsController>();
        // testFlight with stage3[3] makes the spawn a kamikaze.
        airships.testFlight = true;
        airships.testAirShip = airships.stage3[3];
        airships.Spawn(new Vector2(2, 3));
        Rigidbody2D kamikaze = null;
        // Frames run until the kamikaze exists and its horizontal velocity reaches -10 or less,
        // which marks the dive.
        for (int i = 0; i < 300 && (kamikaze == null || kamikaze.velocity.x > -10); i++)
        {
            EngineHost.Frame();
            kamikaze ??= Play.Active("Kamikaze").FirstOrDefault()?.GetComponent<Rigidbody2D>();
        }
        Vector2 dive = kamikaze.velocity;
        Assert.True(kamikaze.transform.position.x < -3);
        // The dive speed, its Vector2 velocity measured as a distance from zero, is 22.5 to one
        // decimal, and it starts past x = -3.
        Assert.Equal(22.5f, Vector3.Distance(dive, Vector3.zero), 1);
        Play.Wait(0.1f);
        // An unchanged velocity 0.1 s later shows the dive is set once, not steered.
        Assert.Equal(dive, kamikaze.velocity);
    }

    [Fact]
    public void NightFallsAtFifteenAndDayReturnsAtFortyFive()
    {
        Play.Launch("Inception");
        var gameController = Play.Find<GameController>();
        var night = Play.Object("NightBackground").GetComponent<SpriteRenderer>();
        var craft = Play.Object("Player").GetComponent<SpriteRenderer>();
        // Score 14 leaves the night layer transparent, while 15 fades it in: alpha is about half
        // after 0.5 s and full by 1.6 s.
        gameController.Scoring(14);
        Play.Wait(1.6f);
        Assert.Equal(0, night.color.a);
        gameController.Scoring(15);
        Play.Wait(0.5f);
        Assert.InRange(night.color.a, 0.4f, 0.6f);
        Play.Wait(1.1f);
        // At full night the night layer is opaque white, the craft is tinted black and the stars
        // play; score 45 undoes all three within 1.6 s.
        Assert.Equal((Color.white, Color.black), (night.color, craft.color));
        Assert.True(Play.Object("Stars").GetComponent<ParticleSystem>().isPlaying);

        gameController.Scoring(45);
        Play.Wait(1.6f);
        Assert.Equal((0f, Color.white), (night.color.a, craft.color));
        Assert.False(Play.Object("Stars").GetComponent<ParticleSystem>().isPlaying);
    }

    static void Weather(int score, Func<int, bool> draw)
    {
        // Seeds 0 to 99 are searched for one whose first Range(0, 4) draw meets the predicate;
        // reseeding with it repeats that draw for the scoring call. First throws if no seed in the
        // range matches.
        int seed = Enumerable.Range(0, 100).First(s =>
        {
            UnityEngine.Random.InitState(s);
            return draw(UnityEngine.Random.Range(0, 4));
        });
        UnityEngine.Random.InitState(seed);
        Play.Find<GameController>().Scoring(score);
    }

    [Fact]
    public void RainBringsSoundAndLightningAndWeakensLiftSnowTooAndClearRestoresIt()
    {
        Play.StartRun();
        var player = Play.Find<PlayerController>();
        var day = Play.Object("DayBackground").GetComponent<SpriteRenderer>();
        var night = Play.Object("NightBackground").GetComponent<SpriteRenderer>();
        // Score 19 with a rain draw leaves rain off, while score 20 with the same draw starts
        // rain, its sound and the cloudy animator state.
        Weather(19, n => n == 0);
        Assert.False(WeatherController.instance.rainSwitch);
        Weather(20, n => n == 0);
        Assert.True(Play.Object("Rain").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Play.Object("RainSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal((false, false), (player.sunny, player.anim.GetBool("sunny")));
        bool flashed = false;
        // Lightning is seen as a frame with both backgrounds disabled; the loop runs until that
        // has happened and the day background is enabled again.
        for (int i = 0; i < 300 && !(flashed && day.enabled); i++)
        {
            EngineHost.Frame();
            flashed |= !day.enabled && !night.enabled;
        }
        Assert.True(flashed && day.enabled && night.enabled);

        // A draw of 1 at score 40 brings snow and stops rain; a draw of 2 or 3 at 60 clears both
        // and restores the sunny state.
        Weather(40, n => n == 1);
        Assert.True(Play.Object("Snow").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Play.Object("Rain").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(player.sunny);
        Weather(60, n => n >= 2);
        Assert.False(Play.Object("Snow").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal((true, true), (player.sunny, player.anim.GetBool("sunny")));
    }

    [Fact]
    public void BackgroundLayersJoinTheNextImageAndRotateAfterStageNumberBuildings()
    {
        Play.Launch("Inception");
        var floor = Play.Object("FloorLayer").GetComponent<BackgroundAI>();
        float Gap() => Play.Active("FloorB").Max(o => o.transform.position.x) - Play.Active("FloorA").Max(o => o.transform.position.x);
        // stageNumber + 1 reported buildings leave two FloorA images and one FloorB placed 20
        // units past the furthest FloorA.
        for (int i = 0; i < floor.stageNumber + 1; i++)
        {
            floor.GetBuildingInformation(new Vector2(2, 3));
        }
        Assert.Equal((2, 1), (Play.Active("FloorA").Count, Play.Active("FloorB").Count));
        Assert.Equal(20, Gap(), 2);
        // One more building rotates the layer to one FloorA and two FloorB, again 20 units apart.
        floor.GetBuildingInformation(new Vector2(2, 3));
        Assert.Equal((1, 2), (Play.Active("FloorA").Count, Play.Active("FloorB").Count));
        float[] next = Play.Active("FloorB").Select(o => o.transform.position.x).OrderBy(x => x).ToArray();
        Assert.Equal(20, next[1] - next[0], 2);
        floor.Report();
        Assert.Matches(@"\d", Play.log.ToString());
    }

    [Fact]
    public void CrashOnTheFloorEndsTheRoundAndKeepsTheBestScore()
    {
        Play.Launch("Home");
        Play.Find<HomeLocalization>().SetLanguage("en");
        // A stored best of 2 is set before the scene starts so that the saved best can be checked
        // against the new score of 7.
        PlayerPrefs.SetInt("highscore", 2);
        Play.Find<IntroController>().GoNextScene();
        Play.Hold(true);
        Play.Wait(0.1f);
        Play.Hold(false);
        Play.SetScore(7);
        // With no hold after the short tap, the craft falls and hits the floor within 2 s, which
        // stops the building speed and the music.
        Play.Wait(2);
        Assert.False(Play.Object("Player").activeSelf);
        Assert.Equal(0, SpawnController.speed);
        Assert.False(Playing());
        // BestScore shows the earlier best of 2 while the prefs file already holds 7, written as a
        // tab-separated line, and the leaderboard receives 7.
        Assert.Equal(("7", "2", ""), (Play.Text("FinalScore"), Play.Text("BestScore"), Play.Text("Score")));
        Assert.Equal(("Dream again?", "Yes", "Home"), (Play.Text("Question"), Play.Text("YesButton"), Play.Text("HomeButton")));
        Assert.True(Play.Object("OpenYourEye").activeSelf);
        Assert.Contains("highscore\t7", System.IO.File.ReadAllText(EngineHost.prefsFile));
        SocialAPIController.Instance.ShowLeaderboard();
        Assert.Contains("YOUR_LEADERBOARD_ID: 7", Play.log.ToString());

        Play.Find<GameController>().Restart();
        Play.Hold(true);
        Play.Wait(0.1f);
        Play.Hold(false);
        Play.SetScore(5);
        Play.Wait(2);
        // A lower second round keeps 7 both on screen and in PlayerPrefs.
        Assert.Equal(("5", "7"), (Play.Text("FinalScore"), Play.Text("BestScore")));
        Assert.Equal(7, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void HittingABuildingOrLeavingTheScreenEndsTheRound()
    {
        // The frozen craft is placed at (-5, -3) where a building reaches it between 2.8 s and 3.1
        // s.
        Play.StartRun().transform.position = new Vector3(-5, -3, 0);
        Play.Wait(2.8f);
        Assert.True(Play.Object("Player").activeSelf);
        Play.Wait(0.3f);
        Assert.False(Play.Object("Player").activeSelf);
        Assert.True(Play.Object("GameOverPanel").activeSelf);

        // A kinematic body still moves by its velocity, so 20 units per second upward carries the
        // craft off the screen within 0.3 s.
        Play.StartRun().velocity = new Vector2(0, 20);
        Play.Wait(0.3f);
        Assert.False(Play.Object("Player").activeSelf);
        Assert.True(Play.Object("GameOverPanel").activeSelf);
    }

    [Fact]
    public void PauseStopsTheGameUntilResumedAndIsIgnoredAfterGameOver()
    {
        Play.StartRun();
        var gameController = Play.Find<GameController>();
        GameObject building = EngineHost.sceneObjects.First(o => o.activeSelf && o.GetComponent<BuildingMover>() != null);
        // Pausing sets the time scale to 0, so buildings stop and the pause button gives way to
        // the resume button and panel.
        gameController.PauseGame();
        float x = building.transform.position.x;
        Play.Wait(0.5f);
        Assert.Equal(x, building.transform.position.x);
        Assert.Equal((0f, true, false, true), (Time.timeScale, gameController.ResumePanel.activeSelf, gameController.PauseButton.activeSelf, gameController.ResumeButton.activeSelf));
        gameController.ResumeGame();
        Play.Wait(0.1f);
        Assert.True(building.transform.position.x < x);
        Assert.Equal((1f, false, true, false), (Time.timeScale, gameController.ResumePanel.activeSelf, gameController.PauseButton.activeSelf, gameController.ResumeButton.activeSelf));

        // After GameOver a pause request leaves the time scale at 1 and the resume panel hidden.
        gameController.GameOver(Play.Object("Player"));
        gameController.PauseGame();
        Assert.Equal((1f, false), (Time.timeScale, gameController.ResumePanel.activeSelf));
    }

    [Fact]
    public void RoundsBringAnAdAtThirtyAndRestartOrHomeEmptiesThePools()
    {
        Play.StartRun();
        Play.Wait(2);
        // Twelve restarts at score 0 show no ad and leave no pooled body other than the craft
        // active.
        for (int round = 0; round < 12; round++)
        {
            Play.Find<GameController>().Restart();
        }
        Assert.Equal(0, Advertisement.shownCount);
        Assert.Equal("Inception", EngineHost.sceneName);
        Assert.DoesNotContain(EngineHost.sceneObjects, o => o.activeSelf && o.name != "Player" && o.GetComponent<Rigidbody2D>() != null);

        // Scores alternate 2, 1, 2, …; round / 10 expects no ad in rounds 1 to 9 and the first ad
        // at round 10.
        for (int round = 1; round <= 10; round++)
        {
            Play.SetScore(round % 2 + 1);
            Play.Find<GameController>().Restart();
            Assert.Equal(round / 10, Advertisement.shownCount);
        }
        // After a restart the music starts on the second frame of a hold, not on the first.
        Play.Hold(true);
        EngineHost.Frame();
        Assert.False(Playing());
        EngineHost.Frame();
        Assert.True(Playing());

        // A restart at score 30 followed by going home at 31 brings the ad count to 2 and loads
        // Home.
        Play.SetScore(30);
        Play.Find<GameController>().Restart();
        Play.SetScore(31);
        Play.Find<GameController>().GoHome();
        Assert.Equal((2, "Home"), (Advertisement.shownCount, EngineHost.sceneName));
    }

    [Fact]
    public void BackKeyDuringPlayQuits()
    {
        Play.StartRun();
        Play.Back();
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void InterstitialShowsOnlyOnceLoadedAndNotAfterDestroy()
    {
        Play.Launch("Inception");
        var adMob = Play.Find<AdMob>();
        // The first request comes before loading and is refused; after one frame the ad is loaded
        // and shown, and after DestroyInterstitialAd it is refused again.
        adMob.ShowInterstitialAd();
        EngineHost.Frame();
        adMob.ShowInterstitialAd();
        adMob.DestroyInterstitialAd();
        adMob.ShowInterstitialAd();
        // Matching "nterstitial" catches lines that start with either capital or lowercase i.
        string[] lines = Play.log.ToString().Split(Environment.NewLine).Where(l => l.Contains("nterstitial")).ToArray();
        Assert.Equal(new[] { "Interstitial is not ready yet.", "Interstitial interstitial-unit shown", "Interstitial is not ready yet." }, lines);
    }

    [Fact]
    public void OpenYourEyeBlinksBetweenFaintAndFull()
    {
        Play.Launch("Inception");
        GameObject eye = Play.Object("OpenYourEye");
        eye.SetActive(true);
        // Sixty frames of alpha readings must swing down to between 0.2 and 0.3 and up to between
        // 0.9 and 1.
        float[] alphas = Enumerable.Range(0, 60).Select(_ =>
        {
            EngineHost.Frame();
            return eye.GetComponent<SpriteRenderer>().color.a;
        }).ToArray();
        Assert.InRange(alphas.Min(), 0.2f, 0.3f);
        Assert.InRange(alphas.Max(), 0.9f, 1);
    }
}
