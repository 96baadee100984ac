/*
 * Shows GameState.sHardness as white on-screen text, rewritten each frame in Update.
 */
using UnityEngine;

[System.Serializable]
public class HardnessDisplay: MonoBehaviour
{
  public virtual void Awake()
  {
    guiText.material.color = Color.white;
  }

  public virtual void Update()
  {
    guiText.text = ("HardNess:" + GameState.sHardness);
  }

}
