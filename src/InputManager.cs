/*
 * Relays on-screen button presses and releases to cc's Axel, Break and Boost, passing true when a
 * button goes down and false when it comes up.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{



    public float aecelerationFactor = 5f;
    private GameObject player; //Reference to the player GameObject
    [HideInInspector]

    public CycleControl cc;          //Reference to the CycleControl script

    void Start()
    {
    }

    public void AxelClick()
    {
        cc.Axel(true);
    }

    public void AselUp()
    {
        cc.Axel(false);
    }

    public void BreakClick()
    {
        cc.Break(true);
    }

    public void BreakUp()
    {
        cc.Break(false);
    }

    public void BoostClick(int boostID)
    {
        cc.Boost(true,boostID);
    }

    public void BoostUp()
    {

        // Release always sends boost id 0.
        cc.Boost(false,0);
    }
}
