/*
 * Draws the waypoint path of the AIDriverController on the same object as debug lines, each
 * running from one waypoint to the next in list order.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ShowWayLines : MonoBehaviour
{
    public bool show;
    AIDriverController aiDriverController;

    public Color color = Color.magenta;

    public void OnDrawGizmos()
    {
        // Lines always appear in edit mode, and in play mode only while show is set.
        if (!Application.isPlaying || this.show)
        {
            aiDriverController = this.gameObject.GetComponent("AIDriverController") as AIDriverController;
            List<Transform> waypoints =aiDriverController.waypoints;
            Vector3 pos = Vector3.zero;
            foreach (Transform t in waypoints)
            {
                if (pos != Vector3.zero)
                {
                    Debug.DrawLine(pos, t.position, color);
                }
                pos = t.position;
            }
        }
    }
}
