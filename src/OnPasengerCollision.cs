/*
 * When a GateOpen-tagged trigger is entered while the Human's Animator has IsWalk set, this marks
 * the gate open and starts passengerPickUp.PassengerHandler.
 */
using UnityEngine;

public class OnPasengerCollision : MonoBehaviour
{
    passengerPickUp PP;
    void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "GateOpen")
        {
            if (
                GameObject.FindGameObjectWithTag("Human").GetComponent<Animator>().GetBool("IsWalk")
                )
            {
                passengerPickUp.IsGateOpen = true;
                // Disabling this collider stops the trigger from firing again.
                GetComponent<BoxCollider>().enabled = false;
                PP = (passengerPickUp)(FindObjectOfType(typeof(passengerPickUp)));
                StartCoroutine(PP.PassengerHandler());
            }

        }
    }
}
