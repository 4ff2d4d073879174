using UnityEngine;

/// <summary>
/// For differnt kind of background, i create new camera controller
/// since movement is different from the normal background
/// </summary>
public class BackgroundFollow : MonoBehaviour 
{
	private Transform Player;
	//this controls horizontal and vertical position of the camera through player
	//range between 0 to 1, this is percentage of screen dimension 
	public float CameraPossionXFromPlayer = 0.1f;
	public float CameraPossionYFromPlayer = 0.5f;
	//controls camera smoothing, when the player moves in the envrionment
	public float dampTime = 0.15f;
    public float smooth = 5f;
	//internla velocity for damp camera
	private Vector3 velocity = Vector3.zero;

	// Use this for initialization
	void Start () 
    {
        // Follows the first object tagged Player, looked up once at start.
        Player = GameObject.FindGameObjectWithTag("Player").transform; 
    }
	
	// Update is called once per frame
	void Update () 
	{
		if(Player)
		{
			//calculate the position of player according to its orientation and coordinate in 3D space
			Vector3 point = GetComponent<Camera>().WorldToViewportPoint(Player.position);

			//calculate point for camera, with offset for camera distance from player
			Vector3 delta = Player.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(CameraPossionXFromPlayer, CameraPossionYFromPlayer, point.z));

			//destination for camera
			//Set with better smoothnes, othere wise camera moment is jerky
            Vector3 destination = new Vector3(transform.position.x, -3, transform.position.z) + new Vector3(delta.x, 0, delta.z);
            // Same viewport offset as CameraFollow, but delta.y is dropped, so the height stays at
            // -3 and only x and z follow. At 60 fps with smooth 5, about 8% of the gap closes per
            // frame.
            transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * smooth);
		}
	}
}
