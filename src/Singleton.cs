using UnityEngine;


public class Singleton<T> : MonoBehaviour
    where T : MonoBehaviour
{    private static T _instance;

    public static T Instance {
        get {
            // Lazy lookup: reuse any T in the scene, otherwise create a GameObject named after the
            // type.
            if (_instance == null) {
                _instance = FindObjectOfType<T>();
                if (_instance == null) {
                    GameObject obj = new GameObject(typeof(T).Name);
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    public virtual void Awake() {
        // When _instance is already set to another object, this whole GameObject is destroyed,
        // not just the component.
        if (_instance == null || _instance == this) {
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }
}
