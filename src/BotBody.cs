using UnityEngine;

/// <summary>
/// This script is attached to the bot cycle body
/// When ground hit - destroy the parent object
/// </summary>
public class BotBody : MonoBehaviour 
{
    //current working parent component
    public Transform parentTransform;

    // Use this for initialization
    void Start () 
    {
	
	}

    /// <summary>
    /// Touching any collider tagged Ground destroys the whole parent rig, not just this body.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            Destroy(parentTransform.gameObject);
        }
    }
}
