using UnityEngine;

/// <summary>Follows the player's car.</summary>
public class TCS_VehicleCamera : MonoBehaviour {

    public GameObject playerCar;    //the car followed
    public float distance, height;  //behind and above the car
    public bool reverseCam = true;  //look back when reversing?

    /// <summary>
    /// This only stores the car. Distance, height and reverseCam are left as they were.
    /// </summary>
    public void SetPlayerCar(GameObject car)
    {
        playerCar = car;
    }
}
