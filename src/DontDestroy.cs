/*
 * Marks its object in Awake so scene loads don't destroy it.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public virtual void Awake()
    {
        DontDestroyOnLoad(this);
    }
    public virtual void Update()
    {}
}
