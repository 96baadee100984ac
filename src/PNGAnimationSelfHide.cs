using UnityEngine;

///
///This class defines a type of sprite animation that deactivates the
///parent GameObject once all cells have been played.
[System.Serializable]
public class PNGAnimationSelfHide : PNGAnimationScript {

    public  override void Update() {
        base.Update();
        CheckIfDestroy();
    }
    public  virtual void CheckIfDestroy() {
        // Unwrapped count; reaching totalCells means one full pass has played.
        int index = (int)((Time.time - time) * fps);
        if (index >= totalCells) {
            // Needs a parent; the check skips deactivating an already inactive parent again.
            if (transform.parent.gameObject.active)
                transform.parent.gameObject.SetActiveRecursively(false);
        }
    }
}
