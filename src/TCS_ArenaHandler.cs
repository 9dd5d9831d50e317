using UnityEngine;

/// <summary>Runs the arena mode.</summary>
public class TCS_ArenaHandler : MonoBehaviour {

    public GameObject playerVehicle;    //the player's car
}
