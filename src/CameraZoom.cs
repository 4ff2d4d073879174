using UnityEngine;

/// <summary>
/// Zooming the camera back and forward relative to the speed of player
/// </summary>
public class CameraZoom : MonoBehaviour 
{
    public float zoomOut;

    public float zoomIN;

    public float speenRangeForZoom;

    public float zoomIncreseFactor;

    private GameObject player;

    private Rigidbody2D playerRb;

    private Camera cam;

	// Use this for initialization
	void Start ()
	{
        player = GameObject.FindGameObjectWithTag("Player");

        playerRb = player.GetComponent<Rigidbody2D>();

        cam = Camera.main;

    }
	
	// Update is called once per frame
	void Update () 
    {
        
        // Lerp(a, a+f, dt) equals a + f*dt, so the size grows by zoomIncreseFactor per second. A
        // factor of 2 at 60 fps is about 0.033 per frame. The last step can pass zoomOut slightly.
        if(playerRb.velocity.x > speenRangeForZoom && cam.orthographicSize < zoomOut)
        {
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, cam.orthographicSize + zoomIncreseFactor, Time.deltaTime);     
        }
        // A speed exactly equal to the threshold changes the zoom neither way.
        if (playerRb.velocity.x < speenRangeForZoom && cam.orthographicSize > zoomIN)
        {
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, cam.orthographicSize - zoomIncreseFactor, Time.deltaTime);
        }

    }
}
