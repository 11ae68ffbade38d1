/*
 * Shows adObj each time this component is enabled and hides it two seconds later.
 */
using UnityEngine;

public class AdEffectCtr : MonoBehaviour
{
    public GameObject adObj;


    void OnEnable () 
    {
        adObj.SetActive (true);
        Invoke ("adClose", 2f);
    }

    void adClose()
    {
        adObj.SetActive (false);
    }
}
