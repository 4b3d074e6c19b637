/*
 * A car script that only stores whether obstacle avoidance is on.
 */
using UnityEngine;

public class AIDriver : MonoBehaviour
{
    public bool useObstacleAvoidance;
}
