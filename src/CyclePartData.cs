using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

//this attached to basic scene with downloadable apk
//create a instane, manageable list of data like material, and other stuffs
public class CyclePartData : MonoBehaviour 
{
	//make sure next stage doesn't create another instance of this
    public static CyclePartData instance;

    //this contains four orientation results been use to know cycle attributes
    //values run simulation with cycle level class
    //[maxspeed, maxGear]
    public List<float> allMaxSpeed;
    /// <summary>
    /// Every list is indexed by part level minus one. Each must be long enough for the highest
    /// level any cycle stores.
    /// </summary>
    public List<int> allMaxGear;

    //[break force, flipping factor]
    public List<int> allBreakFroce;
    public List<float> allTorque;

    //[torque, stregth point]
    public List<float> allStrengthPoint;
    public List<float> allFlipingFactor;

    //not in list [String] = [ bouncy, less,  density, friction, normal]
    public List<PhysicsMaterial2D> allPhysicsMaterials;

    /// <summary>
    /// Runs in Awake so the instance exists before other Start methods read it. A copy arriving
    /// with a later scene destroys its own object, discarding its lists.
    /// </summary>
    void Awake()
    {
        // if the singleton hasn't been initialized yet
        if (instance == null)
        {
            //keep this data alive across scene loads
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of this
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start () 
	{
	}
}
