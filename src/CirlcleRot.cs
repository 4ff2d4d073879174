using UnityEngine;

/// <summary>
/// This script is attached to the player cycle
/// controls circle(player cycle) rotation, while move forward (by z axis speed)
/// </summary>
public class CirlcleRot : MonoBehaviour 
{
    //speed of circle for rotation
    public float Speed;

	// Use this for initialization
	void Start () 
    {
	}
    
	// Update is called once per frame
	void Update ()
    {
        // Speed is in degrees per second, and the negative z axis spins the graphic clockwise.
        transform.Rotate(new Vector3(0f, 0f, -Speed) * Time.deltaTime);
    }
}
