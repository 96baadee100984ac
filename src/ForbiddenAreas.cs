/*
 * Init hides every object tagged ForbiddenArea by disabling its renderer, leaving its other
 * components active.
 */
using UnityEngine;


public class ForbiddenAreas : MonoBehaviour
{
    public static void Init()
    {
        GameObject[] forbiddenAreas = GameObject.FindGameObjectsWithTag("ForbiddenArea");

        foreach (GameObject fa in forbiddenAreas){
			
            if (fa.renderer != null)
                fa.renderer.enabled = false;
        }
    }
}
