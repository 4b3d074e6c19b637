/*
 * In edit mode, marks this view point with a small wire sphere when its parent's driver has
 * obstacle avoidance on: green for an AIDriver, cyan for an AIDriverController.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ViewPointBehaviour : MonoBehaviour
{
    AIDriver aiDriver;
    AIDriverController aiDriverController;
    public void OnDrawGizmos()
    {
        if (!Application.isPlaying)
        {
            // An AIDriver on the parent takes precedence, and the controller is checked only when
            // none is found, so a parent with both never draws cyan.
            AIDriver aiDriver = this.gameObject.transform.parent.GetComponent<AIDriver>();
            if (aiDriver != null)
            {
                if (aiDriver.useObstacleAvoidance)
                {
                    Gizmos.color = Color.green;
                    Gizmos.DrawWireSphere(this.gameObject.transform.position, 0.1f);
                }
            }
            else
            {
                AIDriverController aiDriverController = this.gameObject.transform.parent.GetComponent<AIDriverController>();
                if (aiDriverController != null && aiDriverController.useObstacleAvoidance)
                {
                    Gizmos.color = Color.cyan;
                    Gizmos.DrawWireSphere(this.gameObject.transform.position, 0.1f);
                }
            }
        }
    }
}
