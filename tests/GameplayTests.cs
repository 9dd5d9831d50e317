/*
 * Checks the gameplay handler against the stub engine. Each test writes the prefs file, builds a
 * fresh scene with Program.LoadScene and runs one 0.1 s frame so Awake and Start fire. It then
 * asserts on the car, camera, pools, game-over panel and saved prefs. The tests share the static
 * scene, Time settings and prefs file, so each spawn replaces whatever the previous one left.
 * Tuples let one Assert.Equal compare several values at once.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static TCS_GameplayHandler;
using static TCS_GameplayHandler.GameType;
using static UnityEngine.Object;
using static Program;

public class GameplayTests
{
    static TCS_GameplayHandler Spawn(GameType gameType, string prefs = "", DayType dayType = DayType.day)
    {
        // Overwriting the whole file means each spawn starts only from the given saved values, and
        // the empty default means nothing is saved.
        File.WriteAllText("PlayerPrefs.txt", prefs);
        var handler = LoadScene(gameType, dayType);
        RunFrames(0.1f);
        return handler;
    }

    /// <summary>
    /// Looked up afresh on each use, so it always belongs to the car spawned by the latest Spawn.
    /// </summary>
    static RCC_CarControllerV3 Car => Instance.playerHandler.GetComponent<RCC_CarControllerV3>();

    [Fact]
    public void AwakeSetsTimeScaleAndFlares()
    {
        // Time scale is zeroed first so that the expected 1 proves spawning sets it back.
        Time.timeScale = 0;
        Spawn(freeRoamMode, "LensFlares=0");
        Assert.Equal((1f, null, false), (Time.timeScale, FindObjectOfType<Light>().flare, FindObjectOfType<FlareLayer>().enabled));
        Spawn(freeRoamMode);
        Assert.True(FindObjectOfType<Light>().flare && FindObjectOfType<FlareLayer>().enabled);
    }

    [Fact]
    public void FreeRoamSpawnsSelectedCar()
    {
        // Index 1 picks Car 2. The saved TotalPlays goes from 4 to 5, and FreeRoamPlays goes from
        // unset to 1.
        Spawn(freeRoamMode, "SelectedVehicleIndex=1\nTotalPlays=4");
        Assert.Equal(("Car 2", Car.gameObject, 1, 5, true), (Car.gameObject.name, FindObjectOfType<TCS_VehicleCamera>().playerCar,
            PlayerPrefs.GetInt("FreeRoamPlays"), PlayerPrefs.GetInt("TotalPlays"), Instance.gameStarted));
    }

    [Fact]
    public void HighwayAtNight()
    {
        Spawn(highwayMode, "", DayType.night);
        var car = Car.transform;
        var camera = FindObjectOfType<TCS_VehicleCamera>();
        Assert.Equal((car, car, car), (TCS_RoadPooling.Instance.reference, TCS_TrafficPooling.Instance.playerVehicle, TCS_CoinsPooling.Instance.playerVehicle));
        // A z velocity of 100 means the forces applied at spawn add up to 100 forward, since the
        // stub Rigidbody adds each force straight to velocity and forward is always +z.
        Assert.Equal((100f, 15f, true, 6.5f, 7.5f, false, 1), (Car.GetComponent<Rigidbody>().velocity.z, Car.highspeedsteerAngle, Car.lightsOn,
            camera.distance, camera.height, camera.reverseCam, PlayerPrefs.GetInt("TotalHighwayPlays")));
    }

    [Fact]
    public void ArenaByDay()
    {
        Spawn(arenaMode);
        Assert.Equal((Car.gameObject, false, 1), (FindObjectOfType<TCS_ArenaHandler>().playerVehicle, Car.lightsOn, PlayerPrefs.GetInt("TotalArenaPlays")));
    }

    [Fact]
    public void GameOverShowsPanelAfterTwoSeconds()
    {
        var log = new StringWriter();
        // Console output is captured so the ad stub's log line can be searched for.
        System.Console.SetOut(log);
        // TotalPlays becomes 4 on spawn and no interstitial is expected. In the second case below
        // it becomes 3 and one is expected.
        Spawn(freeRoamMode, "TotalPlays=3").GameOver(GameOverState.OutOfBattery);
        // After 1.8 s the game has already stopped but the panel is still hidden. The extra 0.3 s
        // passes the two-second mark, and the 10 coins are Car 1's, the car used when
        // SelectedVehicleIndex is unset.
        RunFrames(1.8f);
        var panel = TCS_GameOverPanel.Instance;
        Assert.Equal((false, null), (Instance.gameStarted, panel.title));
        RunFrames(0.3f);
        Assert.Equal(("Out Of Battery", 10, false, 0f, true, false), (panel.title, panel.coins, Car.engineRunning, Time.timeScale, AudioListener.pause, log.ToString().Contains("Interstitial")));
        Spawn(freeRoamMode, "TotalPlays=2").GameOver(GameOverState.Win);
        RunFrames(2.1f);
        Assert.Equal(("You Win", true), (TCS_GameOverPanel.Instance.title, log.ToString().Contains("Interstitial")));
    }

    [Fact]
    public void ReviveCancelsOrResumes()
    {
        Spawn(freeRoamMode).GameOver(GameOverState.GameOver);
        RunFrames(1f);
        // Reviving one second in cancels the pending panel, which stays hidden through the next
        // two seconds.
        Instance.ContinueToGame();
        RunFrames(2f);
        Assert.Null(TCS_GameOverPanel.Instance.title);
        Instance.GameOver(GameOverState.OutOfBattery);
        RunFrames(2.1f);
        // Energy is drained after the panel is up, so the expected 100 shows that reviving refills
        // it. Reviving also restarts the engine, restores time scale 1, unpauses audio and resumes
        // the game.
        Instance.playerHandler.totalEnergy = 0;
        Instance.ContinueToGame();
        Assert.Equal((100f, true, 1f, false, true), (Instance.playerHandler.totalEnergy, Car.engineRunning, Time.timeScale, AudioListener.pause, Instance.gameStarted));
    }
}
