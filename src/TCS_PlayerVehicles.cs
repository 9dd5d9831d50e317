using UnityEngine;

/// <summary>The cars the player can pick.</summary>
public class TCS_PlayerVehicles : TCS_Singleton<TCS_PlayerVehicles> {

    public PlayerVehicle[] vehicles;    //car prefabs, by SelectedVehicleIndex

    public class PlayerVehicle
    {
        public GameObject vehicle;      //the car's prefab
    }
}
