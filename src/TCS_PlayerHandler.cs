using UnityEngine;

/// <summary>The player's car.</summary>
public class TCS_PlayerHandler : MonoBehaviour {

    public int totalCoins;          //coins collected
    /// <summary>
    /// 100 is full, and a revive restores this value.
    /// </summary>
    public float totalEnergy = 100; //battery left
}
