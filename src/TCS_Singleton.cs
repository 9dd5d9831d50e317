using UnityEngine;

/// <summary>Gives T an Instance, found in the scene on first access.</summary>
public class TCS_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

    private static T _Instance;
    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<T>();
            }
            return _Instance;
        }
    }
}
