/*
 * Adds an angularSpeed field to SimpleBullet that this class never reads.
 */
using UnityEngine;

[System.Serializable]
public class RotatingBullet : SimpleBullet {

    public float angularSpeed = -2000;
}
