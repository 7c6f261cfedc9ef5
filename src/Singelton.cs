using UnityEngine;

/// <summary>
/// Gives lazy shared access to a T. Instance finds an existing T or creates a new GameObject
/// holding one, and Awake replaces it with the latest awakened instance.
/// </summary>
public class Singelton<T> : MonoBehaviour where T : Component
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject().AddComponent<T>();
                }
            }
            return instance;
        }
    }
    protected virtual void Awake() => instance = this as T;
}
