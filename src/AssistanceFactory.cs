/*
 * Maps an assistance name to one of the inspector-assigned pickup prefabs and spawns it two units
 * above the given position. It then plays the gun-appear sound and shows the equip-gun help. Null,
 * empty or unmatched names spawn nothing and trigger neither the sound nor the help.
 */
using System;
using UnityEngine;

[Serializable]
public class AssistanceFactory : MonoBehaviour
{
    public GameObject mAssistance_Gun_2_1;
    public GameObject mAssistance_Gun_2_2;
    public GameObject mAssistance_Gun_2_3;

    public GameObject mAssistance_Gun_3;
    public GameObject mAssistance_Gun_4;
    public GameObject mAssistance_Gun_5;

    public GameObject mAssistance_Gun_6;
    public GameObject mAssistance_Gun_7;
    public GameObject mAssistance_Gun_8;
    public GameObject mAssistance_Gun_9;

    public virtual void CreateAssistance(string assistanceName, Vector3 createPosition)
    {
        if (assistanceName == null || assistanceName == string.Empty)
            return;
        GameObject assistanceObj = null;
        if (assistanceName == "Assistance_Gun_Random")
        {
            // Range with integer bounds excludes the upper bound, so the random pick is
            // Assistance_Gun_3 through Assistance_Gun_9. The Gun_2 variants are only reached by
            // their exact names.
            assistanceName = "Assistance_Gun_" + UnityEngine.Random.Range(3, 10);
        }
        if (assistanceName == "Assistance_Gun_2_1")
        {
            assistanceObj = mAssistance_Gun_2_1;
        }
        else if (assistanceName == "Assistance_Gun_2_2")
        {
            assistanceObj = mAssistance_Gun_2_2;
        }
        else if (assistanceName == "Assistance_Gun_2_3")
        {
            assistanceObj = mAssistance_Gun_2_3;
        }
        else if (assistanceName == "Assistance_Gun_3")
        {
            assistanceObj = mAssistance_Gun_3;
        }
        else if (assistanceName == "Assistance_Gun_4")
        {
            assistanceObj = mAssistance_Gun_4;
        }
        else if (assistanceName == "Assistance_Gun_5")
        {
            assistanceObj = mAssistance_Gun_5;
        }
        else if (assistanceName == "Assistance_Gun_6")
        {
            assistanceObj = mAssistance_Gun_6;
        }
        else if (assistanceName == "Assistance_Gun_7")
        {
            assistanceObj = mAssistance_Gun_7;
        }
        else if (assistanceName == "Assistance_Gun_8")
        {
            assistanceObj = mAssistance_Gun_8;
        }
        else if (assistanceName == "Assistance_Gun_9")
        {
            assistanceObj = mAssistance_Gun_9;
        }

        // A matching name whose prefab field is left unassigned also ends here without spawning
        // anything.
        if(assistanceObj != null)
        {
            Vector3 spawnPosition = createPosition;
            spawnPosition.y+=2;
            // The spawned copy keeps the prefab's own rotation and is not used further here.
            GameObject newObj = Spawner.Spawn(assistanceObj, spawnPosition, assistanceObj.transform.rotation);
            GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mAdvGunAppear, 2F);
            GameState.sHelpShower.ShowHelp(Constants.SHOW_EQUIP_GUN_HELP);
        }
    }
}
