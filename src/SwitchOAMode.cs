/*
 * When a collider whose root object carries tagName enters this trigger, the AIDriverController
 * under that root is switched to the switchUseOaTo obstacle-avoidance mode.
 */
using UnityEngine;

public class SwitchOAMode : MonoBehaviour
{
    public bool switchUseOaTo;
    public string tagName = "Untagged";

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.gameObject.tag == tagName)
        {
            AIDriverController aid = other.gameObject.transform.root.gameObject.GetComponentInChildren<AIDriverController>();
            if (aid != null)
            {
                aid.SwitchOaMode(switchUseOaTo);
            }
        }
    }
}
