using UnityEngine;
[System.Serializable]
///
/// This class defines a type of sprite animation that destroys the
/// GameObject it animates (or its parent) once all cells have been played,
/// by handing it to the Spawner.
///
public class PNGAnimationSelfDestroy : PNGAnimationScript
{

    /// <summary>
    /// base.Update shows the frame before CheckIfDestroy decides whether the run is over.
    /// </summary>
    public  override void Update()
    {
        base.Update();
        CheckIfDestroy();
    }
    /// <summary>
    /// If the time has exceed maximum time, totalCells/fps, destroy the gameObject
    /// (or its parent) through the Spawner.
    /// </summary>
    public  virtual void CheckIfDestroy()
    {
        // Unwrapped frame count, so it can reach totalCells once a full pass has played.
        int index = (int)((Time.time - time) * fps);
        if (index >= totalCells)
        {
            GameObject objToDestroy = transform.gameObject;
            // When parented, the whole parent goes, taking this sprite and its siblings with it.
            if (transform.parent != null)
                objToDestroy = transform.parent.gameObject;
            Spawner.Destroy(objToDestroy);
        }
        
    }
}
