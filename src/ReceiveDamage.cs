/*
 * Logs "entered" whenever any 2D trigger contact begins on this object.
 */
using UnityEngine;

public class ReceiveDamage : MonoBehaviour
{
    void OnTriggerEnter2D() {
        Debug.Log("entered");
    }

}
