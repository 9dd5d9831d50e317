using UnityEngine;

/// <summary>Spawns the highway's coins.</summary>
public class TCS_CoinsPooling : TCS_Singleton<TCS_CoinsPooling> {

    public Transform playerVehicle; //the player's car
}
