using System;

using UnityEngine;
using UnityEngine.Advertisements;

//this script inherit by all kind of player like bot, or network , or human

public class CycleControl : MonoBehaviour 
{   
	//Cycle Attribute who set by Cycle Part Level

	//cycle id - controls by DB cycles
	public string cycleId;
	//cycle name - controls by DB cycles
	public string cycleName;

	//define characteristics of rider
	//if already access to app then this is Human
	//above is true, if, user choose single re mode, then there will be two kind of riders [opponents player]
	//rider affects packages that will get onece reached to the final point
	public bool isHumanRider;
	/// <summary>
	/// Only one branch of FixedUpdate runs, tested in the order human, bot, ghost.
	/// </summary>
	public bool isBotRider;
    public bool isOponentGhost;

	//class attribute used to weight the stront of cycle
	public int rank;
    
	//this require for carring more torque, and high truns
    [Space(10)]
	public float maxSpeed;

	//Each gear has impact. in fact - height. the more heighh you have the more faster you get -  for additional torque
	public int maxGear;

	//when this value high, the the wheel stucks easly on the ground, when couple, its easy roll on the ground , when low its tough to stuck - very easy to jump
	public int breakForce;

	//depend on cycle strength
	public float torque;
    
	//how much side collision it take before destroy the cycle
	public float strengthPoint;
	public float health;

	//previous attribute use in tranjectory level as a speed , this attribute is use for how much degree back-flips able to do, and how fast
	public float flipingFactor;

	//this defines how cycle roll on or slippy on the ground ( may be its require when cycle in air, and during smooth take-off)
	public PhysicsMaterial2D wheelMaterial;

	//what kind of layer is in fact then gruond
    [Space(10)]
	public LayerMask groundLayer;

	//define whether player is able to ride the cycle or not
	public bool canRideable;

	//wheel join - also use for gear up /down,  forword move, antiClock rotation, clock rotation
	public WheelJoint2D wheelJointFront;
	public WheelJoint2D wheelJointBack;

	//DustTrial effect - particle system
	private GameObject movementPartical;

	//variables used to control player movement
	[HideInInspector]
	public bool isRiding;
	private CirlcleRot cr;

	//varibles used to detect hit by the ground - to stablize player movement in air
	private Transform groundCheckerFront;
	private Transform groundCheckerBack;

	//this vlaue is use for directly controls cycle movement
	private JointMotor2D jointMotorFront;
	private JointMotor2D jointMotorBack;

	//used in case of back-flip mechanism
	[HideInInspector]
	public bool isGroundedFront;
	[HideInInspector]
	public bool isGroundedBack;

	//three button status
	//moving
	[HideInInspector]
	public bool isMoving;
	//axel button
	[HideInInspector]
	public bool axelStatus;
	//breakStatus button
	[HideInInspector]
	public bool breakStatus;
	//flipStatus button
	[HideInInspector]
	public bool flipStatus;
	//boost status from
	[HideInInspector]
	public bool boostStatus;

	//physics abjustment
	Rigidbody2D rb;

	//gear and speed variables
	[HideInInspector]
	public int currentGear;
	private float gearClockCounter;
	private float gearDownClockCounter;

	//speed velocity for micro adjustment
	float dir;

	//this variables incharge of gear up for smooth game play while 
	bool gearUp;

	//wheel targets
	GameObject wheelFront;
	GameObject wheelBack;

    //circle wheel movment speed
    private float circleSpeed = 500;

	// Use this for initialization
	void Start () 
	{
		isRiding = false;
		isGroundedFront = false;
		isGroundedBack = false;
		isMoving = false;
		axelStatus = false;
		breakStatus = false;
		flipStatus = false;
		boostStatus = false;
		currentGear = 1;
		gearClockCounter = 0;
		gearDownClockCounter = 0;
		gearUp = false;

		// JointMotor2D is a struct, so these are copies. Changes reach a joint only when assigned
		// back to its motor.
		jointMotorFront = wheelJointFront.motor;
        jointMotorBack = wheelJointBack.motor;

		rb = GetComponentInChildren<Rigidbody2D>();
		groundCheckerFront = transform.FindChild("Body/GroundCheckerFront");
		groundCheckerBack = transform.FindChild("Body/GroundCheckerBack");

		movementPartical = transform.FindChild("Body/DustTrail").gameObject;

		wheelFront = transform.FindChild("Wheels/Front").gameObject;
		wheelBack = transform.FindChild("Wheels/Back").gameObject;

		//frist switch off the wheels collider ( becasue the time we change the physics mat, it's not update in physics engine)
		//bug fix
		wheelFront.GetComponent<CircleCollider2D> ().sharedMaterial = wheelMaterial;
		wheelFront.GetComponent<CircleCollider2D> ().enabled = false;
		wheelFront.GetComponent<CircleCollider2D> ().enabled = true;

		wheelBack.GetComponent<CircleCollider2D> ().sharedMaterial = wheelMaterial;
		wheelBack.GetComponent<CircleCollider2D> ().enabled = false;
		wheelBack.GetComponent<CircleCollider2D> ().enabled = true;

        // Every branch writes cr.Speed, so a CirlcleRot child is required.
        cr = this.gameObject.GetComponentInChildren<CirlcleRot>();

    }

	// Update is called once per frame
	//movement for player
	void FixedUpdate () 
	{
	    //controls for player
		if(isHumanRider)
		{
			// Once health reaches zero, throttle and brake in this branch stop acting and the
			// wheels roll free through BreakUp.
			if(health <= 0)
			{
				canRideable = false;
			}

			if(!isMoving)
			{
				// Uses last step's isMoving. Drag is reset to 0 below in the same step if throttle
				// is held.
				rb.drag = 2;
			}

			//find is grounded
			isGroundedFront = Physics2D.OverlapCircle(groundCheckerFront.position, 0.15f, groundLayer);
			// GetCurrentSpeed is jointSpeed/10, so the dust threshold of 30 means the back wheel
			// is spinning about 300 degrees per second or faster.
			isGroundedBack = Physics2D.OverlapCircle(groundCheckerBack.position, 0.15f, groundLayer);

			//calculate speed for object
			int currentRPM = GetCurrentSpeed();
          
			//show cycle particle only while player grounded and move faster
			if(isGroundedBack && currentRPM > 30)
			{
                //create a smoke only while back collider hit = also make sure we have slow down in while flipping in the air
				movementPartical.SetActive(true);
			}
			else
			{
				movementPartical.SetActive(false);
			}

			//if moving forward and not stuck - zero drag required, otherwise slow rotation while apply zero drag
			//actual moving function
			if(axelStatus && canRideable)
			{
					// Once throttle is released, isMoving goes false and drag returns to 2 on the
					// next step.
					rb.drag = 0;

					//controls axel status,
					dir = 1;

					//axel button is on , start moving, its gloabl attribute, that also looked at other function
					//which controls how much back-Flip bike can do in air. if isMoving = ture, high force for flip,
					//else , very low or , none
					isMoving = true;

					//when axel button is on, gear change upto max
					GearUp();

					//move cycle, three attribures, [height, speed (automatically count as currrent), dir of moving ]
					MoveCycleFront(dir); 

                if (rb.velocity.magnitude > 1)
                {
                    // MoveCycleFront has just set circleSpeed to currentGear*500, so gear 3 spins
                    // the graphic at 3*500+600 = 2100 degrees per second. Below 1 unit/s the
                    // previous value is kept.
                    cr.Speed = dir * circleSpeed + 600;
                }

                dir = 0;

				//if one of the tire or both - of them is hitting the ground, then this must not block the movement and only 
				//block the back flip
				if(!isGroundedFront && !isGroundedBack )
				{
					//move player accroding to the animated curve to the orientation chart.
					FlipAntiClock();
				}
			}
			//if not moving
			else
			{
                // When not accelerating, gears start dropping. Brake flips the bike clockwise if
                // either wheel is off the ground, and drives the motors backwards through
                // BreakDown only with both wheels down. Without brake, the motors are released.
                cr.Speed = 0;

                circleSpeed = 500;

				//stop moving
				isMoving = false;

				//if axel button is on, gear change start down slowlping
				GearDown();

				//when brake button is on and player is still able to drive
				if(breakStatus && canRideable) 
				{
					//request of back flip, "when stuck"
					if(!isGroundedFront || !isGroundedBack)
					{
						//apply only when flip status is on
						FlipClock();
					}
					//when stuck - keep backing to zero`
					else
					{
						//before we move sharp 
						BreakDown();
					}
				}
				else
				{
					//while stuck, and in order to move we want avoid all the impact
					BreakUp(); 					
				}
			}
		}
		//controls for bot + user joined network
		else if(isBotRider)
		{
			// Same grounded test as the human rider, but this branch ignores health and
			// canRideable.
			isGroundedFront = Physics2D.OverlapCircle(groundCheckerFront.position, 0.15f, groundLayer);
			isGroundedBack = Physics2D.OverlapCircle(groundCheckerBack.position, 0.15f, groundLayer);

			if (!isMoving) 
			{
				// Releases both motors and adds drag while coasting. Only BreakDown switches
				// useMotor back on.
				wheelJointBack.useMotor = false;
				wheelJointFront.useMotor = false;
				rb.drag = 1.5f;

				//force motor on zero becasue when stop the process, still bot tries go for ward,
				//really strange, becasue axel status false is command by where manager class
			}

			if(axelStatus)
			{
				rb.drag = 0;
				
				//controls axel status,
				dir = 1;

				isMoving = true;

				//actual moving function
				MoveCycleFront(dir);
				//controls circle (player) rotation
				if(rb.velocity.magnitude > 1)
				{
                    cr.Speed = dir * circleSpeed + 600;
				}

				else
				{
					cr.Speed = 0;
				}

    			dir = 0;
				
					
					// Accelerating with both wheels airborne tilts the bike anticlockwise; no
					// rotation is applied on the ground.
					if(!isGroundedFront && !isGroundedBack )
					{
						FlipAntiClock();
        			}
			}
			else
			{
				//stop moving
				isMoving = false;
				//stop player rotaion
				cr.Speed = 0;

				//when brake button is on and player is still able to drive
				if(breakStatus)
				{	
					// Unlike the human branch, a bot brakes through the motors whether it is
					// grounded or not.
					BreakDown();
                            		
				}
				else
				{
					// After the motors are released, a bot with both wheels airborne still rotates
					// clockwise below, with or without brake.
					BreakUp();
				}

				//request of back flip, "when stuck"
				if(!isGroundedFront && !isGroundedBack)
				{
					//apply only when flip status is on
					FlipClock();
                		}
			}
		}

        //controls for ghost follower bot in two player mode
        else if (isOponentGhost)
        {
            // Ghost bodies get no motor input here. Only drag is cleared and the wheel graphic
            // spun from velocity.
            rb.drag = 0;

            if(rb.velocity.magnitude > 1)
            {
                cr.Speed = 1 * circleSpeed + 600;
            }
            else
            {
                cr.Speed = 0;
            }
        }

        // Runs for every rider type, so a rider that never accelerates drifts down to gear 1.
        GearChanger();
	}

	/// <summary>
	/// A dir of 1 gives a negative motorSpeed, and the -1 from BreakDown reverses it. With maxSpeed
	/// 10, gear 2, torque 50 and a 0.02 s step the size is 10*3*50*0.02 = 30. Inside FixedUpdate,
	/// Time.deltaTime is the fixed step. The torque overrides apply only while isMoving, so brake
	/// limits set by BreakDown survive.
	/// </summary>
	void MoveCycleFront(float dir)
	{
		//b_nitro
		if(Input.GetKey(KeyCode.N) &&  isHumanRider && isMoving)
		{
			jointMotorFront.maxMotorTorque = 150f;
			jointMotorBack.maxMotorTorque = 150f;
		}
		//b_nitro
		else if(Input.GetKeyUp(KeyCode.N) &&  isHumanRider && isMoving)
		{
			jointMotorFront.maxMotorTorque = torque;
			jointMotorBack.maxMotorTorque = torque;
		}
		//b_nitro_end

		//set boost, unless nitro was set above
		else if(boostStatus && isHumanRider && isMoving)
		{
			jointMotorFront.maxMotorTorque = 165;
			jointMotorBack.maxMotorTorque = 165;
		}
		else if(!boostStatus && isHumanRider && isMoving)
		{
			jointMotorFront.maxMotorTorque = torque;
			jointMotorBack.maxMotorTorque = torque;
		}
		//set boost end
        else if (isMoving) //for bots
        {
            jointMotorFront.maxMotorTorque = torque;
            jointMotorBack.maxMotorTorque = torque;
        }

		jointMotorFront.motorSpeed = - dir * ((maxSpeed) * (currentGear + 1)) * torque * Time.deltaTime;
		jointMotorBack.motorSpeed = - dir * ((maxSpeed) * (currentGear + 1)) * torque * Time.deltaTime;

		//update new values for wheel joints
		wheelJointFront.motor = jointMotorFront;
		wheelJointBack.motor = jointMotorBack;

        //calculate circle speed reltaive to the cycle speed
        circleSpeed = currentGear * 500;
	}

	/// <summary>
	/// The front gets a quarter of breakForce and the back half, so 40 gives 10 and 20. Callers
	/// clear isMoving first so MoveCycleFront keeps these limits.
	/// </summary>
	void BreakDown()
	{
		//for sharp movement, reverse down will be better, but to do a sharp movement, swhith the condition between break an established
		wheelJointBack.useMotor = true;
		wheelJointFront.useMotor = true;

		jointMotorFront.maxMotorTorque = breakForce / 4f;
		jointMotorBack.maxMotorTorque = breakForce / 2f;

		MoveCycleFront(-1);
	}


	/// <summary>
	/// Restores drive torque and lets both wheels roll freely.
	/// </summary>
	void BreakUp()
	{
        jointMotorFront.maxMotorTorque = torque;
        jointMotorBack.maxMotorTorque = torque;

        wheelJointBack.useMotor = false;
		wheelJointFront.useMotor = false;
	}

	void FlipClock()
	{
		// MoveRotation keeps the turn inside the physics step. flipingFactor is degrees per
		// second, subtracted here for clockwise.
		rb.MoveRotation(rb.rotation - flipingFactor * Time.fixedDeltaTime);
	}

	void FlipAntiClock()
	{
		rb.MoveRotation(rb.rotation + flipingFactor * Time.fixedDeltaTime);
	}

	void GearUp()
	{
		gearUp = true;
	}

	void GearDown()
	{
		gearUp = false;
	}

	/// <summary>
	/// While accelerating, the counter is clamped to exactly 3 once it passes 4. That passes the
	/// equality test, raises one gear and restarts the counter at 1. The first shift comes after
	/// about 4 s and each later one about 3 s after that. Coasting drops one gear per second, never
	/// below 1.
	/// </summary>
	void GearChanger()
	{
		if(gearUp)
		{
			gearClockCounter = gearClockCounter + Time.fixedDeltaTime;
			if(gearClockCounter > 4)
			{
				gearClockCounter = 3;
			}

			if(gearClockCounter == 3)
			{ 
				currentGear++;
				if(currentGear > maxGear)
				{
					currentGear = maxGear;
				}
				gearClockCounter = 1;
			}

			gearDownClockCounter = 0;
		}
		else
		{
			gearDownClockCounter = gearDownClockCounter + Time.fixedDeltaTime;
			if(gearDownClockCounter > 1)
			{
				gearDownClockCounter = 1;
			}

			if(gearDownClockCounter == 1)
			{ 
				currentGear--;
				if(currentGear < 1)
				{
					currentGear = 1;
				}
				gearDownClockCounter = 0;
			}
			
			gearClockCounter = 0;
		}
	}

    //get current speed
    public int GetCurrentSpeed()
    {
        // jointSpeed is signed, so the value is divided by 10 and then made absolute. A speed of
        // -420 reads 42, and reversing counts as speed.
        int speed = Mathf.RoundToInt(wheelJointBack.jointSpeed / 10);
        return Mathf.Abs(speed);
    }

	//axel on 
	public void Axel(bool sts)
	{
		//define status
		axelStatus = sts;

		//if player still in booking class and racing class
		isRiding = sts;
	}

	//break on
	public void Break(bool sts)
	{
		//define status
		breakStatus = sts;
	}

    //booster on
    public void Boost(bool sts, int boostID)
    {
        //define status
        boostStatus = sts;
    }

    //grafity ScalingAxis
    public void SetGravityScale(float amount)
    {
        // Only the two wheel bodies get the new gravity scale.
        GameObject fw = transform.FindChild("Wheels").FindChild("Front").gameObject;
        GameObject bw = transform.FindChild("Wheels").FindChild("Back").gameObject;

        fw.GetComponent<Rigidbody2D>().gravityScale = amount;
        bw.GetComponent<Rigidbody2D>().gravityScale = amount;
    }

}
