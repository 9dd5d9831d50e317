using UnityEngine;

/// <summary>Spawns the highway's traffic.</summary>
public class TCS_TrafficPooling : TCS_Singleton<TCS_TrafficPooling> {

    public Transform playerVehicle; //the player's car
}
