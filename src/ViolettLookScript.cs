using UnityEngine;
using Violett.Core.Environment;

// Switches the hero's look: shows the objects of the current look and hides those of the others.
public class ViolettLookScript : MonoBehaviour
{
    // one entry per ViolettNPCConfigurableLook value: the parent of the parts shown in that look (may be empty)
    public GameObject[] looks = new GameObject[0];

    ViolettNPCConfigurableLook currentLook = ViolettNPCConfigurableLook.Default;

    public ViolettNPCConfigurableLook CurrentLook
    {
        get { return currentLook; }
        set
        {
            currentLook = value;
            for (int i = 0; i < looks.Length; i++)
            {
                if (looks[i] != null && i != (int)value)
                    looks[i].SetActive(false);
            }
            if ((int)value < looks.Length && looks[(int)value] != null)
                looks[(int)value].SetActive(true);
        }
    }
}
