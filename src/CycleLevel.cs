using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// This script is atttched to the cycle prefab while crerate a cycle.
/// It manageable attributes of cyle, like every component of cycle [frame, seat, wheel (meterial or type), weight]
/// </summary>
public class CycleLevel : MonoBehaviour 
{
	CycleControl cc;

    //controls cycle speed
    float maxSpeed;

    //controls cycle maxi gear
    int maxGear;

    //controls the break force of cycle
    int breakForce;

    //this value controls the speed of the cycle; 
    float torque;

    //the one physical frame not the seat (rider), six kind of material additional [extra axle, extra wheel]
    float strengthPoint ;

    //health - when hits something
    float health;

    //flips speed of cycle 
    float flipingFactor;

    //define what kind of material uses to pass to cycle control to initialize movement,
    //cycle partical data script managed list of these materials
    PhysicsMaterial2D wheelMaterial;

    //class - rank is per cycle number
    int rank;

    string cycleId;

    private float dampingRatio = 0.5f;

	// Use this for initialization
	void Start () 
	{
		cc = this.gameObject.GetComponent<CycleControl>();

		//make sure, carry all base attribues of speacific cycle
		//by checking it's number ex: flower, audi or etc ....

        rank = cc.rank;
        // The saved choice wins; the prefab's cycleId is used only when nothing is stored.
        cycleId = PlayerPrefs.GetString("playerChoosedCycle", cc.cycleId);

        // rank must already be set here, since FetchCycleData adds rank bonuses.
        SetUpCyclePower();
    }

    //set up cycle power
    public void SetUpCyclePower()
    {
        FetchCycleData();

        cc.torque = torque;

        cc.strengthPoint = strengthPoint;

        cc.wheelMaterial = wheelMaterial;

        cc.maxSpeed = maxSpeed;

        cc.maxGear = maxGear;

        cc.breakForce = breakForce;

        cc.flipingFactor = flipingFactor;
    }

	//fetch the data from the data manager
	//what attributes has this cycle
	private void FetchCycleData()
	{
        // cycles[id] holds four 1-based part levels, and subtracting one turns each into a list
        // index, so a stored level of 0 gives index -1. Slot 0 picks material, torque and
        // strength. Slot 1 picks speed and gear, slot 2 brake, and slot 3 flip.
        int wheelKey = DataManager.control.cycles[this.cycleId][0] - 1;

        wheelMaterial = CyclePartData.instance.allPhysicsMaterials[wheelKey];

        // Rank bonus: rank 3 adds 6 to torque and max speed, and 3 to brake force.
        torque = CyclePartData.instance.allTorque[wheelKey] + rank * 2;

        strengthPoint = CyclePartData.instance.allStrengthPoint[wheelKey];


        int chainKey = DataManager.control.cycles[this.cycleId][1] - 1;

        maxSpeed = CyclePartData.instance.allMaxSpeed[chainKey] + (rank * 2);

        maxGear = CyclePartData.instance.allMaxGear[chainKey];


        int breakKey = DataManager.control.cycles[this.cycleId][2] - 1;

        breakForce = CyclePartData.instance.allBreakFroce[breakKey] + (rank * 1);


        int suspensionKey = DataManager.control.cycles[this.cycleId][3] - 1;


        flipingFactor = CyclePartData.instance.allFlipingFactor[suspensionKey];
    }
}
