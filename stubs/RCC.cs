// Stand-in for the Realistic Car Controller asset (RCC): the car controller's two steering switches, and the camera,
// which shows the car chosen on the vehicle screen and follows it.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl, useAccelerometerForSteer;
}

public class RCCCarCamera : MonoBehaviour
{
    public GameObject[] Vehicle;

    void Start()
    {
        Vehicle[StaticVariables.SelectionIndex].SetActive(true);
    }
}
