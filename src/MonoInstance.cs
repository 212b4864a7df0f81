using UnityEngine;

/// <summary>
/// A MonoBehaviour whose static instance is the component of type T that woke last.
/// </summary>
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
    public static T instance;

    protected void Awake()
    {
        instance = (T) this;
    }
}
