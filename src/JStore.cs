/*
 * Turns each left mouse press into a hit test against six screen-space store buttons and logs the
 * first one pressed. A single latch, onTimeclick, lets only one press register. Start clears the
 * latch, and purchaseFailedEvent clears it again, so another press counts after a failed purchase.
 */
using System;
using UnityEngine;

public class JStore : MonoBehaviour
{

    GUITexture Store_Text;
    GUITexture noads;
    GUITexture unlockguns;
    GUITexture unlockgunslevels;
    GUITexture Exit_BT;

    public GUITexture btn1;
    public GUITexture btn2;
    public GUITexture btn3;
    public GUITexture btn4;
    public GUITexture btn5;
    public GUITexture btn6;

    /// <summary>
    /// One-shot latch. The first press that lands on a button sets it, and every later press is
    /// ignored until Start or purchaseFailedEvent clears it.
    /// </summary>
    private bool onTimeclick;
    private bool mgamesclicked;
	public GameObject storeObj;

    // Use this for initialization
    void Start()
    {
        onTimeclick = false;
    }

    /// <summary>
    /// Clears the latch so the player can press a store button again after a failed purchase.
    /// Neither error argument is read.
    /// </summary>
    void purchaseFailedEvent(string error, int err)
    {
        onTimeclick = false;

        string[] productID = {
							"com.daldalor.beachicecreamdelivery.noads",
							"com.daldalor.beachicecreamdelivery.5kcash",
							"com.daldalor.beachicecreamdelivery.10kcash",
							"com.daldalor.beachicecreamdelivery.20kcash",
							"com.daldalor.beachicecreamdelivery.unlockalllevels",
							"com.daldalor.beachicecreamdelivery.unlockallvehicles"
							};
    }
    void queryInventoryFailedEvent(string error)
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Input.mousePosition is a Vector3 and converts implicitly to Vector2, dropping z, to
        // match the screen rects.
        if (Input.GetMouseButtonDown(0))
            CheckStoreButtons(Input.mousePosition);
    }

    /// <summary>
    /// Buttons are tested in order from btn1 to btn6, and each test checks the latch, so where
    /// rects overlap only the first match logs. For example, a press inside both btn2 and btn5 logs
    /// only "Btn Click2". GetScreenRect is evaluated before the latch test, so all six fields must
    /// be assigned in the inspector.
    /// </summary>
    void CheckStoreButtons(Vector2 position)
    {
        if (btn1.GetScreenRect().Contains(position) && !onTimeclick)
        {
            Debug.Log("Btn Click1");
            onTimeclick = true;
        }

        if (btn2.GetScreenRect().Contains(position) && !onTimeclick)
        {
            Debug.Log("Btn Click2");
            onTimeclick = true;
        }

        if (btn3.GetScreenRect().Contains(position) && !onTimeclick)
        {
            Debug.Log("Btn Click3");
            onTimeclick = true;
        }

        if (btn4.GetScreenRect().Contains(position) && !onTimeclick)
        {
            Debug.Log("Btn Click4");
            onTimeclick = true;
        }

        if (btn5.GetScreenRect().Contains(position) && !onTimeclick)
        {
            Debug.Log("Btn Click5");
            onTimeclick = true;
        }

        if (btn6.GetScreenRect().Contains(position) && !onTimeclick)
        {
            Debug.Log("Btn Click6");
            onTimeclick = true;
        }
    }


}
