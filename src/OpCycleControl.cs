using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script willmanage oponent cycle controller
/// means it's silently import oposite player gameObjecn components
/// </summary>
public class OpCycleControl : MonoBehaviour 
{
    //master spown this by instantiate in Lobby empty panel
    public string playerId;

    private Vector3 _startPos;
    private Vector3 _destinationPos;
    private Quaternion _startRot;
    private Quaternion _destinationRot;
    /// <summary>
    /// Blend window of 10 ms after each message.
    /// </summary>
    private float _timePerUpdate = 0.01f;
    private float _lastUpdateTime;
    private Vector3 _lastKnownVel;
    private int _lastMessageNum;

    private Text playerNameText;
    public string playerName = "Oponent...";

    // Use this for initialization
    void Start () 
    {
        _lastMessageNum = 0;
        _startPos = transform.position;

        _startRot = transform.rotation;

        playerNameText = transform.FindChild("Canvas_HeadsUp").GetComponentInChildren<Text>();
    }
	
	// Update is called once per frame
	void Update () 
    {
        playerNameText.text = playerName;

        // Within 10 ms of a message the pose blends from where it was at arrival to the reported
        // pose; 5 ms in gives t = 0.5, halfway. After that the object coasts on the last reported
        // velocity.
        float t = (Time.time - _lastUpdateTime) / _timePerUpdate;
        if (t <= 1.0f)
        {
            transform.position = Vector3.Lerp(_startPos, _destinationPos, t);
            // The connected body gets the reported velocity only during the blend.
            gameObject.GetComponent<HingeJoint2D>().connectedBody.velocity = _lastKnownVel;
            transform.rotation = Quaternion.Slerp(_startRot, _destinationRot, t);
        }
        else
        {
            transform.position = transform.position + _lastKnownVel * Time.deltaTime;
        }    
    }

    /// <summary>
    /// Messages numbered at or below the last one are dropped, so numbering must start above 0 and
    /// keep increasing.
    /// </summary>
    public void SetCycleInformation(int messageNum, float posX, float posY, float velX, float velY, float rotZ)
    {
        //this prevents packages being processed out of order because sometimes they are!
        if (messageNum <= _lastMessageNum) return; 
        _lastMessageNum = messageNum;

        // Starting from the current pose rather than the previous target lets a new message
        // correct smoothly mid-blend or mid-coast.
        _startPos = transform.position;
        _startRot = transform.rotation;

        _destinationPos = new Vector3(posX, posY, 0f);
        _destinationRot = Quaternion.Euler(0f, 0f, rotZ);

        _lastUpdateTime = Time.time;

        _lastKnownVel = new Vector3(velX, velY, 0f);
    }
}
