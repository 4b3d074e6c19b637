/*
 * Holds a car's waypoint list and obstacle-avoidance flag; SwitchOaMode only sets that flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIDriverController : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
    public bool useObstacleAvoidance;

    public void SwitchOaMode(bool useOa)
    {
        useObstacleAvoidance = useOa;
    }
}
