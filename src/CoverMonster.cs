/*
 * Loops the standby animation clip from the moment the component wakes.
 */
using UnityEngine;

[System.Serializable]
public class CoverMonster : MonoBehaviour
{

    // Use this for initialization
    public  virtual void Awake()
    {
        animation["standby"].wrapMode = WrapMode.Loop;
        animation.Play("standby");
    }
}
