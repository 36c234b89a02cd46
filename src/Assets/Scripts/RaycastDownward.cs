/*
 * Detects parking with a ray cast straight down from this object each frame. A hit on a
 * ParkingPoint-tagged collider adds one to the shared ParkingCollisionCount, at most once per
 * instance until isParked is set. When the count reaches 4, the point's collider is disabled,
 * isParked is set, and the Player object is sent CarParking or CarNextPointON.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RaycastDownward : MonoBehaviour
{
   
    // Use this for initialization
    public RaycastHit hit;
    bool isParked;
    int parkedFrameCount;
    bool canCountParking = true;

    void Start()
    {
       


    }

    // Update is called once per frame
    void Update()
    {
        // Counts frames in which isParked is set and clears the flag when that count reaches 4; it
        // also re-arms counting for this instance.
        if (StaticVariables.isParked)
        {
            parkedFrameCount++;
            if(parkedFrameCount == 4)
            {
                StaticVariables.isParked = false;
            }
            
            canCountParking = true;
        }
    

        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {

            Debug.DrawLine(transform.position, hit.point, Color.cyan);

            if (hit.collider.gameObject.tag == "ParkingPoint" && canCountParking)
            {

                canCountParking = false;
                StaticVariables.ParkingCollisionCount++;
                if (StaticVariables.ParkingCollisionCount == 4)
                {
                    hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;

                    StaticVariables.isParked = true;

                    // Levels 1 to 5 finish at the first point, while later levels move on to the
                    // next point until lastParkingPoint is set.
                    if (StaticVariables.levelId < 6 || StaticVariables.lastParkingPoint)
                        {
                         GameObject.FindGameObjectWithTag("Player").SendMessage("CarParking");
                    }
                    else
                    {
                        GameObject.FindGameObjectWithTag("Player").SendMessage("CarNextPointON");
                    }
                }

            }

        }

    }

    IEnumerator NextPoint()
    {
        yield return new WaitForSeconds(2f);


    }
}
