using UnityEngine;


/// <summary>
/// Base of a component that the scene holds once; Instance finds that one T.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get { return FindObjectOfType(typeof(T)) as T; }
    }
}
