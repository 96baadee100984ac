using UnityEngine;

/// <summary>
/// The lightning bolt of LighteningGun, on LighteningGun.mLighteningBolt: drawn like the laser
/// beam, from this transform to the last point given to SetTargetPosition.
/// </summary>
[System.Serializable]
public class LighteningBolt : LaserLine
{
}
