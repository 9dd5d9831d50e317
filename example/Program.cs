// The start: does the engine's part (builds the scene, runs frames) and prints what the player sees.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using static TCS_GameplayHandler;
using static UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Makes a GameObject named after the component type, gives it that one component and, through
    /// the GameObject constructor, adds it to the current scene.
    /// </summary>
    static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    public static TCS_GameplayHandler LoadScene(GameType gameType, DayType dayType)
    {
        // This must come first: objects from an earlier load then compare equal to null, so any
        // TCS_Singleton instance cached by that load is looked up again in this scene.
        NewScene();
        // Two cars at indices 0 and 1, named Car 1 and Car 2, with 10 and 20 coins (10 * i).
        Add<TCS_PlayerVehicles>().vehicles = Enumerable.Range(1, 2).Select(i =>
        {
            var car = new GameObject("Car " + i);
            scene.Remove(car);   //a prefab
            car.AddComponent<TCS_PlayerHandler>().totalCoins = 10 * i;
            car.AddComponent<Rigidbody>();
            car.AddComponent<RCC_CarControllerV3>();
            return new TCS_PlayerVehicles.PlayerVehicle { vehicle = car };
        }).ToArray();
        Add<TCS_Properties>(); Add<TCS_RoadPooling>(); Add<TCS_TrafficPooling>(); Add<TCS_CoinsPooling>();
        Add<TCS_ArenaHandler>(); Add<TCS_GameOverPanel>(); Add<admobdemo>();
        // The scene starts with a flare on the light and an enabled FlareLayer on the camera, and
        // the tests expect the LensFlares pref to clear or keep them.
        Add<Light>().flare = new();
        // Each AddComponent returns the new component, and .gameObject leads back to the camera
        // object, so all three components sit on that one object.
        Add<Camera>().gameObject.AddComponent<FlareLayer>().gameObject.AddComponent<TCS_VehicleCamera>();
        var handler = Add<TCS_GameplayHandler>();
        // The spawn point is the handler's own transform, which stays at the default zero position
        // because nothing moves it.
        handler.spawnPoint = handler.transform;
        handler._gameType = gameType;
        handler._dayType = dayType;
        return handler;
    }

    public static void RunFrames(float seconds)
    {
        // Rounds up to whole 0.1 s frames. For example, 0.1 gives one frame and 0.25 gives three
        // (t = 0, 0.1, 0.2).
        for (float t = 0; t < seconds; t += 0.1f)
            MonoBehaviour.RunFrame(0.1f);
    }

    public static void Main(string[] args)
    {
        // The first two arguments must be enum member names. Enum.Parse throws on any other name,
        // and fewer than two arguments throws on indexing.
        LoadScene(Enum.Parse<GameType>(args[0]), Enum.Parse<DayType>(args[1]));
        RunFrames(0.1f);
        Print("Spawned");
        // With only two arguments the run ends after spawning. A third argument names the
        // GameOverState, and a fourth, whatever its value, also revives.
        if (args.Length < 3) return;
        Instance.playerHandler.totalEnergy = 0;
        Instance.GameOver(Enum.Parse<GameOverState>(args[2]));
        // This is long enough for the panel, which the tests show appears between 1.8 s and 2.1 s
        // after GameOver.
        RunFrames(2.1f);
        Print("Game over");
        if (args.Length < 4) return;
        Instance.ContinueToGame();
        Print("Revived");
    }

    static void Print(string step)
    {
        var car = Instance.playerHandler;
        var rcc = car.GetComponent<RCC_CarControllerV3>();
        Console.WriteLine($"{step}: {car.gameObject.name}, controller {rcc.controllerEnabled}, lights {rcc.lightsOn}, engine {rcc.engineRunning}, energy {car.totalEnergy}, started {Instance.gameStarted}");
        // Prints the raw key=value lines of the prefs file, and ReadAllLines throws if the file
        // was never written. A null panel title prints as hidden.
        Console.WriteLine($"  saved: {string.Join(", ", File.ReadAllLines("PlayerPrefs.txt"))}\n  panel {TCS_GameOverPanel.Instance.title ?? "hidden"} {TCS_GameOverPanel.Instance.coins}, time scale {Time.timeScale}, audio paused {AudioListener.pause}");
    }
}
