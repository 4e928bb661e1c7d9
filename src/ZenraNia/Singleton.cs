using UnityEngine;

namespace ZenraNia {
    /// <summary>
    /// instance is the scene's one object of type T, found on first use and found again once that
    /// object is gone.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
        static T found;

        public static T instance {
            get {
                if (found == null) {
                    found = FindObjectOfType<T>();
                }
                return found;
            }
        }
    }
}
