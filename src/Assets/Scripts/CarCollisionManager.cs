/*
 * Handles the player car during a level: crashes, stepping through parking points, and finishing.
 * A collision freezes the rigidbody and disables controls through GameManager, then after two
 * seconds pauses time and opens the rewarded-ad prompt. From there, RewardedAdBack resumes play,
 * and GameFail sets StaticVariables.GameOverFail after a delay. Multi-point levels step through
 * the children of ParkingPoint[levelId - 1]: CarNextPointON, then CurrentPointDisable, then
 * NextPoint, chained by Invoke and advancing StaticVariables.parkingPointIndex. CarParking ends
 * the level by setting isLevelCompleted, which GameManager.Update then picks up.
 */
using UnityEngine;

public class CarCollisionManager : MonoBehaviour
{
    /// <summary>
    /// One entry per level, indexed by levelId - 1, and each child is one parking point.
    /// </summary>
    public GameObject[] ParkingPoint;
    public GameManager GameManagerScript;
    public GameObject RewardAdScreen;
    Vector3 camPos;
    void Start()
    {
    }
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        // Freezing every axis holds the car in place until RewardedAdBack clears the constraints.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        GameManagerScript.GameControlsDisable();
        // The delay is two seconds of scaled game time.
        Invoke("RewardedAd", 2);
    }

    public void CarParking()
    {

        // Making the body kinematic stops physics from moving the parked car any further.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        gameObject.transform.GetChild(4).gameObject.SetActive(true);

        SteeringOff();
        ParkingPoints();
        GameManagerScript.GameControlsDisable();
        // After ten seconds of game time, GameManager.Update sees the flag and shows the success
        // screen.
        Invoke("GameComplete", 10f);
    }

    public void CarNextPointON()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
        // Hides the first child of the current point, and the point itself goes off two seconds
        // later in CurrentPointDisable.
        ParkingPoint[StaticVariables.levelId - 1].transform.GetChild(StaticVariables.parkingPointIndex).transform.GetChild(0).gameObject.SetActive(false);
        Invoke("CurrentPointDisable", 2f);
    }

    void RewardedAd()
    {
        // Time stays frozen behind the prompt until GameManager.NoBtn or an AdManager callback
        // sets it back to 1.
        Time.timeScale = 0;
        RewardAdScreen.SetActive(true);
    }

    public void RewardedAdBack()
    {
        Time.timeScale = 1;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GameManagerScript.GameControlsEnable();
    }

    public void GameFail()
    {
        // Failed runs through Invoke, so time must already be running; NoBtn and AdManager set
        // timeScale to 1 before this.
        Invoke("Failed", 1f);
    }

    void Failed()
    {
        StaticVariables.GameOverFail = true;
    }

    void GameComplete()
    {
        StaticVariables.isLevelCompleted = true;
    }

    /// <summary>
    /// Scheduled by CurrentPointDisable just after TargetPanelON sets timeScale to 0, so it waits
    /// until GameManager.TargetYes restores time.
    /// </summary>
    void NextPoint()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        StaticVariables.parkingPointIndex++;

        GameManagerScript.GameControlsEnable();

        // Levels below 16 mark point index 1 as the last, and levels 16 and up mark index 2.
        if(StaticVariables.levelId < 16)
        {
            if(StaticVariables.parkingPointIndex == 1)
            {
                StaticVariables.lastParkingPoint = true;
            }
        }
        if (StaticVariables.levelId > 15)
        {
            if (StaticVariables.parkingPointIndex == 2)
            {
                StaticVariables.lastParkingPoint = true;
            }
        }

        ParkingPoint[StaticVariables.levelId - 1].transform.GetChild(StaticVariables.parkingPointIndex).gameObject.SetActive(true);
        StaticVariables.ParkingCollisionCount = 0;
    }

    void CurrentPointDisable()
    {

        ParkingPoint[StaticVariables.levelId - 1].transform.GetChild(StaticVariables.parkingPointIndex).gameObject.SetActive(false);

        GameManagerScript.GameControlsDisable();

        GameManagerScript.TargetPanelON();

        Invoke("NextPoint", 0.5f);

    }

    /// <summary>
    /// Levels 1 to 5 hide child 0 of their ParkingPoint entry; later levels hide the first child of
    /// the current point.
    /// </summary>
    public void ParkingPoints()
    {

        if (StaticVariables.levelId < 6)
        {
            ParkingPoint[StaticVariables.levelId - 1].transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            ParkingPoint[StaticVariables.levelId - 1].transform.GetChild(StaticVariables.parkingPointIndex).transform.GetChild(0).gameObject.SetActive(false);
        }



    }

    void SteeringOff()
    {
        // Wheel steering is turned off only when it is the active control mode.
        if (StaticVariables.SteerControlActive)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
    }

}
