using UnityEngine;

//camera follow behavior, what uses in intro screen, and bike rider racing screen

public class CameraFollow : MonoBehaviour 
{

	private Transform Player;

	//this controls horizontal and vertical position of the camera through player
	//range between 0 to 1, this is percentage of screen dimension 
	public float CameraPossionXFromPlayer = 0.1f;
	public float CameraPossionYFromPlayer = 0.5f;
	
	//controls camera smoothing, when the player moves in the envrionment
	public float dampTime = 0.15f;
    /// <summary>
    /// Lerp rate per second; higher values track the player more tightly.
    /// </summary>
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
            Vector3 destination = transform.position + delta;
            // delta is the world shift that would put the player at the chosen viewport fraction,
            // such as 0.1 across and 0.5 up, added to the camera's own position. At
            // 60 fps with smooth 5 the camera closes about 8% of the gap per frame.
            transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * smooth);
		}
	}
}
