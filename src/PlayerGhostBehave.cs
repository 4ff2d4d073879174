using UnityEngine;

//network controller script that runs for other players objects who joined into room
public class PlayerGhostBehave : MonoBehaviour
{
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
