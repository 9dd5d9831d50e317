// Stand-in for the ad plugin's script: reaches no ad service, only logs.
using UnityEngine;

public class admobdemo : MonoBehaviour
{
    public void ShowInterstitial() => Debug.Log("Interstitial ad shown");
}
