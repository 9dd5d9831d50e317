// Stand-in for the car-physics asset's controller: keeps the state the game's messages set.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float highspeedsteerAngle;
    public bool controllerEnabled, lightsOn, engineRunning = true;

    void EnableController() => controllerEnabled = true;
    void EnableLights() => lightsOn = true;
    void DisableEngine() => engineRunning = false;
    void EnableEngine() => engineRunning = true;
}
