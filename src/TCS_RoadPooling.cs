using UnityEngine;

/// <summary>Lays the highway's road.</summary>
public class TCS_RoadPooling : TCS_Singleton<TCS_RoadPooling> {

    public Transform reference;     //the player's car
}
