using UnityEngine;

/// <summary>
/// The one T component, found on the object named after T or added to a new object that survives
/// scene loads.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;

    public static T GetInstance() {
        if (_instance == null) {
            GameObject go = GameObject.Find(typeof(T).Name);
            if (go == null) {
                go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
            }
            _instance = go.GetComponent<T>();
            if (_instance == null) {
                _instance = go.AddComponent<T>();
            }
        }
        return _instance;
    }

    public static T Instance {
        get { return GetInstance(); }
    }
}
