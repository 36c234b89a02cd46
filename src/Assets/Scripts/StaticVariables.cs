/*
 * Holds game state shared across scenes as static fields; the Start and Update methods are empty,
 * so the fields work without any instance.
 */
using UnityEngine;


public class StaticVariables : MonoBehaviour
{
    public static int levelId = 1;
    public static int MaxLevels = 20;

    public static float targetTime;
    public static bool isGameOver, isLevelCompleted;
    public static int SelectionIndex;
    public static bool SteerControlActive;
    public static bool GameOverFail;
    public static bool SoundToggle = true;
    public static bool audioMute;
    public static int ParkingCollisionCount;

    public static bool lastParkingPoint;
    public static bool isParked;
    public static int parkingPointIndex;
    public static bool AutoSelectLevel;
    // Use this for initialization
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {


    }


	/// <summary>
	/// Clears per-attempt flags and parking progress. levelId, MaxLevels, audio flags, targetTime
	/// and SelectionIndex keep their values, and SteerControlActive is set to true rather than
	/// cleared.
	/// </summary>
	public static void reset(){
        isGameOver = false;
		isLevelCompleted = false;
		SteerControlActive = true;
		GameOverFail = false;
        ParkingCollisionCount = 0;
        lastParkingPoint = false;
        isParked = false;
        parkingPointIndex = 0;
        AutoSelectLevel = false;
    }

}
