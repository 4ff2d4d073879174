/*
 * Lowers the parent CycleControl's health when a wheel hits a ground-tagged collider faster than
 * the strength point.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class WheelCollision : MonoBehaviour 
{
	CycleControl cc;
	float strength;

	// Use this for initialization
	void Start () 
	{
		cc = this.gameObject.GetComponentInParent<CycleControl>();
		strength = cc.strengthPoint;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
        if (coll.gameObject.tag == "Ground" || coll.gameObject.tag == "Ground_Oponent")
        {

            float speed = coll.relativeVelocity.magnitude;
            
            if (speed > strength)
            {
                // Only the excess speed counts as damage: with strength 8 and impact speed 11,
                // health drops by 3.
                float damage = speed - strength;

                cc.health = cc.health - damage;
            }
        }
	}
}
