using System;

using UnityEngine;

//even though generator attaches to the second layer[ need to be parrallexed ]
//handle with more care
//Generate pickable coins
//this parrallex effect run useing background follow camera script
public class CoinGenerator : MonoBehaviour 
{
    //pickable coin prefab
    GameObject pickableItem;

    // Use this for initialization
    void Start () 
    {
        //fetch resource from resource folder
        pickableItem = Resources.Load("Prefabs/Stages/Pickable Objects/Pickable_Coin", typeof(GameObject)) as GameObject; 
        // Runs once, 2 s after start.
        Invoke("GeneratePickable", 2f);
    }

    //generate pickable
    //make sure to call befor not visible in the camera frame
    void GeneratePickable()
    {
        // Integer Range excludes the maximum, so upto is 1 to 4 and the inclusive loop places 2 to
        // 5 coins. They sit 30 units apart, starting 30 ahead and 30 above.
        int upto = UnityEngine.Random.Range(1, 5);

        float stepx = 30;
        for (int i = 0; i <= upto; i++)
        {
            //place pickable at the next step position
           GameObject p =  (GameObject)Instantiate(pickableItem, new Vector3(transform.position.x + stepx, transform.position.y + 30, transform.position.z), transform.rotation);

            // Parented so the coins move with this layer.
            p.transform.SetParent(transform);

            stepx = stepx + 30;    
        }
    }
}
