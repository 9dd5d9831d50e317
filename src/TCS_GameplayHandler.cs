/*
 * Runs one gameplay session: on start it spawns the chosen vehicle at the spawn point, hooks it
 * into the camera or the systems of the selected game type, and counts plays in PlayerPrefs. Other
 * code calls GameOver, which clears gameStarted and, two seconds later, raises OnPlayerDied, may
 * show an interstitial, shows the game-over panel and freezes time and audio. ContinueToGame lifts
 * that freeze, refills energy and re-enables the vehicle. SpawnPlayer relies on the camera
 * reference that Awake finds first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TCS_GameplayHandler : MonoBehaviour {

    #region singleton
    private static TCS_GameplayHandler _Instance;
    public static TCS_GameplayHandler Instance
    {
        get
        {
            // The scene is searched on first access and the result cached; if no instance exists,
            // null is returned and the search repeats on the next access.
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<TCS_GameplayHandler>();
            }
            return _Instance;
        }
    }
    #endregion

    #region public vars

    internal TCS_PlayerHandler playerHandler;

    public GameType _gameType;          //Selected game type
    public DayType _dayType;            //Selected day type

    public Transform spawnPoint;

    internal GameObject[] playerCars;   //array of player vehicles

    internal TCS_VehicleCamera vehicleCamera;       //reference to the camera script

    internal bool gameStarted = false;     //is the game started?
    #endregion

    #region private vars
    private GameOverState gameOverState;

    /// <summary>
    /// Counts seconds since the last ContinueToGame, starting at 60 and growing every frame in
    /// Update.
    /// </summary>
    private float cooldownTimeForVideoAd = 60;      //to display video ad 
    #endregion

    #region events
    public delegate void onPlayerSpawned(TCS_PlayerHandler player);
    public static event onPlayerSpawned OnPlayerSpawned;            //event when player vehicle is spawned

    public delegate void onPlayerDied();
    public static event onPlayerDied OnPlayerDied;                  //event when the game is over
    #endregion

    #region Unity functions

    void Awake()
    {
        //get timescale from Properties
        Time.timeScale = TCS_Properties.Instance.timeScale;

        //get the camera reference
        vehicleCamera = FindObjectOfType<TCS_VehicleCamera>();

        //Disable flares if the lens flares are disabled
        Light[] lights = FindObjectsOfType<Light>();
        // The default of 1 keeps flares on unless the key was stored as 0.
        if (PlayerPrefs.GetInt("LensFlares", 1) == 0)
        {
            foreach (Light light in lights)
                light.flare = null;

            Camera[] cameras = FindObjectsOfType<Camera>();
            foreach (Camera camera in cameras)
            {
                // Only cameras carrying a FlareLayer are changed.
                if (camera.GetComponent<FlareLayer>())
                    camera.GetComponent<FlareLayer>().enabled = false;
            }
        }

    }

    /// <summary>
    /// Runs after Awake, so vehicleCamera is already set; the index defaults to 0 if it was never
    /// stored.
    /// </summary>
    void Start()
    {
        //spawn the player car
        SpawnPlayer(PlayerPrefs.GetInt("SelectedVehicleIndex"));

    }

    void Update()
    {
        cooldownTimeForVideoAd += Time.deltaTime;
    }

    #endregion

    #region spawnfunctions
    void SpawnPlayer(int carIndex)
    {
        // carIndex must be a valid index into the vehicle list.
        GameObject carGO = (GameObject)Instantiate(TCS_PlayerVehicles.Instance.vehicles[carIndex].vehicle.gameObject, spawnPoint.position, spawnPoint.rotation);

        // DontRequireReceiver means no error is raised if no component on the car handles the
        // message.
        carGO.SendMessage("EnableController", SendMessageOptions.DontRequireReceiver);

        if (_dayType == DayType.night)
        {
            carGO.SendMessage("EnableLights", SendMessageOptions.DontRequireReceiver);
        }

        // Subscribers get the handler before the playerHandler field below is assigned, so reading
        // that field inside a handler still gives the old value.
        OnPlayerSpawned?.Invoke(carGO.GetComponent<TCS_PlayerHandler>());

        playerHandler = carGO.GetComponent<TCS_PlayerHandler>();
        
        switch (_gameType)
        {
            // Free roam has the camera follow the car without changing its framing.
            case GameType.freeRoamMode:
                //set the reference for the camera
                vehicleCamera.SetPlayerCar(carGO.gameObject);
                //add 1 to FreeRoamPlays
                int freeRoamPlays = PlayerPrefs.GetInt("FreeRoamPlays");
                freeRoamPlays++;
                PlayerPrefs.SetInt("FreeRoamPlays", freeRoamPlays);
                gameStarted = true;
                break;
            // Highway hands the car transform to the road, traffic and coin pools, gives it an
            // instant forward velocity change and sets a fixed camera distance and height.
            case GameType.highwayMode:
                //set reference for all the spawners
                TCS_RoadPooling.Instance.reference = carGO.transform;
                TCS_TrafficPooling.Instance.playerVehicle = carGO.transform;
                TCS_CoinsPooling.Instance.playerVehicle = carGO.transform;
                //add a forward force
                carGO.GetComponent<Rigidbody>().AddRelativeForce(carGO.transform.forward * 100, ForceMode.VelocityChange);
                //give --> forcesteering factor=15
                carGO.GetComponent<RCC_CarControllerV3>().highspeedsteerAngle = 15;
                vehicleCamera.SetPlayerCar(carGO.gameObject);
                vehicleCamera.distance = 6.5f;
                vehicleCamera.height = 7.5f;
                vehicleCamera.reverseCam = false;
                int highwayPlays = PlayerPrefs.GetInt("TotalHighwayPlays");
                highwayPlays++;
                PlayerPrefs.SetInt("TotalHighwayPlays", highwayPlays);
                gameStarted = true;
                break;
            // Arena leaves the camera target unset here and passes the car only to the first
            // ArenaHandler found.
            case GameType.arenaMode:
                //set reference of the vehicle to ArenaHandler
                TCS_ArenaHandler arenaHandler = FindObjectOfType<TCS_ArenaHandler>();
                arenaHandler.playerVehicle = carGO.gameObject;
                int arenaModePlays = PlayerPrefs.GetInt("TotalArenaPlays");
                arenaModePlays++;
                PlayerPrefs.SetInt("TotalArenaPlays", arenaModePlays);
                gameStarted = true;
                break;
        }
        // TotalPlays rises for every spawn and drives the interstitial check in DelayedGameOver.
        int plays = PlayerPrefs.GetInt("TotalPlays");
        plays++;
        PlayerPrefs.SetInt("TotalPlays", plays);

    }
    #endregion

    #region gamestates

    public void GameOver(GameOverState state)
    {
        gameStarted = false;

        // Started by name so ContinueToGame can stop it by the same name.
        StartCoroutine("DelayedGameOver", state);

    }

    IEnumerator DelayedGameOver(GameOverState state)
    {
        // WaitForSeconds uses scaled time, so with a timeScale of 0.5 the wait lasts four real
        // seconds.
        yield return new WaitForSeconds(2);

        OnPlayerDied?.Invoke();
        // With TotalPlays at 3, 6, 9 and so on, an interstitial is shown before the panel.
        if (PlayerPrefs.GetInt("TotalPlays") % 3 == 0)
        {
            FindObjectOfType<admobdemo>().ShowInterstitial();
        }
        switch (state)
        {
            case GameOverState.OutOfBattery:
                // Running out of battery is the only state that also sends DisableEngine.
                TCS_GameOverPanel.Instance.Show("Out Of Battery", playerHandler.totalCoins);
                playerHandler.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
                Debug.Log("inter ban");
                break;

            case GameOverState.GameOver:
                TCS_GameOverPanel.Instance.Show("Game Over", playerHandler.totalCoins);
                break;

            case GameOverState.Win:
                TCS_GameOverPanel.Instance.Show("You Win", playerHandler.totalCoins);
                break;
        }

        //set timescale to zero after showing gameover panel
        Time.timeScale = 0f;

        // Together with the zero timeScale, this holds the game still until ContinueToGame
        // restores both.
        AudioListener.pause = true;
    }

    public void ContinueToGame()
    {
        // If the coroutine has already finished, nothing is stopped and the panel stays shown.
        this.StopCoroutine("DelayedGameOver");

        // Energy is refilled on the first TotalPlayerHandler found in the scene, not through the
        // playerHandler field.
        FindObjectOfType<TCS_PlayerHandler>().totalEnergy = 100f;

        FindObjectOfType<TCS_PlayerHandler>().SendMessage("EnableController", SendMessageOptions.DontRequireReceiver);
        playerHandler.gameObject.SendMessage("EnableEngine", SendMessageOptions.DontRequireReceiver);



        cooldownTimeForVideoAd = 0;
        gameStarted = true;

        // Restores the same timescale Awake applied.
        Time.timeScale = TCS_Properties.Instance.timeScale;
        AudioListener.pause = false;

    }
    #endregion

    #region enums
    public enum GameType
    {
        freeRoamMode,
        highwayMode,
        arenaMode
    }

    public enum DayType
    {
        day,
        night
    }

    /// <summary>
    /// Selects the title shown on the game-over panel.
    /// </summary>
    public enum GameOverState
    {
        OutOfBattery,
        GameOver,
        Win
    }
    #endregion


}
