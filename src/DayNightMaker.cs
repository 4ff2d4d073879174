using UnityEngine;

/// <summary>
/// This version, freeze the position of clound (script)
/// and keeps least distance between background effecting clouds and the camera,
/// simple change the value on smooth effect and camera adjustment
/// problem, is when mobile orientation is changed from portrait to landscape or vise versa,
/// cloud is nolonger visible to the camera but the script can be modified by 
/// just fetching camera dimension or calculate real positions 
/// </summary>
public class DayNightMaker : MonoBehaviour 
{
    //fetch main camera
    private Camera camera;

    //controls the distance between camera and background [clouds]
    private Vector3 offset;


    // get dayNight reference
    private GameObject daySky;
    private GameObject nightSky;

    //light issurce
    private Light light;

    //controls increse/screase of lamp intensity
    public float dayNightFrequency = 0.05f;

    //controls the dayNight frequeency, in addition to under abouve
    public float dayNightMagnitude = 0.7f;

    //make sure this ranges between 4.9 to 5.0 becaused it must be greater then cloud z-index and less then the negative camera distance
    public float zIndex = 5;

    // Use this for initialization
    void Start () 
	{
        light = GameObject.Find("Directional light").GetComponent<Light>();

        daySky = transform.FindChild("Sky_Day").gameObject;
        nightSky = transform.FindChild("Sky_Night").gameObject;
	
		//get camera reference
		camera = Camera.main;

		//calculate offset,
		//means distance between background and camera
		//update while same distance is being constant for preventing user pass the background object
		offset = transform.position - camera.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
    {
        //make sure, update background for every minute of reaching boundary issue
        //this is not for endless background view
        transform.position = new Vector3(camera.transform.position.x, 0, zIndex) + new Vector3(offset.x, 0, 0);

        // The value swings between 0 and twice the magnitude, so 0.7 gives 0 to 1.4. A frequency
        // of 0.05 gives a full cycle of about 126 s.
        float lightCeck = (dayNightMagnitude + Mathf.Sin(Time.timeSinceLevelLoad * dayNightFrequency) * dayNightMagnitude);

        // Above 1.2 nothing is updated, so near the peak the light and sky alphas hold their last
        // values.
        if(lightCeck <= 1.2)
        {
            //with the sine function, oscilate the light condition
            light.intensity = lightCeck;
            
            //apply transparency
            Color dayAlpha = daySky.GetComponent<SpriteRenderer>().color;
            dayAlpha.a = (lightCeck);
            daySky.GetComponent<SpriteRenderer>().color = dayAlpha;

            Color nightAlpha =  nightSky.GetComponent<SpriteRenderer>().color;
            // Day alpha equals the intensity and night alpha is its complement, so at 0 only the
            // night sky shows.
            nightAlpha.a = (1.0f - lightCeck);
            nightSky.GetComponent<SpriteRenderer>().color = nightAlpha;
        }
    }
}
