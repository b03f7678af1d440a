/*
 * Instance finds the scene's component of type T on first use and caches it. If none exists, it
 * logs a message, returns null and searches again on the next call.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
  protected static T instance;
 
  public static T Instance {
    get {
      if (instance == null) {
        instance = (T)FindObjectOfType(typeof(T));
        if (instance == null) {
          Debug.Log("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
        }
      }
      return instance;
    }
  }
}
