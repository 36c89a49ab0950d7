/*
 * Runs the passenger sequence: when ScoreCollector flags a pickup, it freezes the player car and
 * starts the walk, and a later call after the gate opens stops the passenger's movement and hides
 * it.
 */
using UnityEngine;
using System.Collections;

public class passengerPickUp : MonoBehaviour
{
    public GameObject DoorOpenPossition;
    public GameObject SittingPossition;
    public GameObject ParrentObject;
    public GameObject Door;
    public GameObject PlayerCar;
    public GameObject ActiveFalseObject;
    public static bool IsGateOpen;
    public static bool IsPassengerSit;

    void Start()
    {

    }
    void Update()
    {
        if (ScoreCollector.IsPassengerPick)
        {
            ScoreCollector.IsPassengerPick = false;
            StartCoroutine("PassengerHandler");
        }
    }
    public IEnumerator PassengerHandler()
    {
        // IsGateOpen is static; OnPasengerCollision sets it just before its own call to this
        // method.
        if (IsGateOpen)
        {
            GetComponent<Patrol>().enabled = false;
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            IsPassengerSit = true;
            gameObject.SetActive(false);
        }
        else
        {
            // Making the car kinematic keeps physics from moving it during the two-second wait
            // before the walk begins.
            PlayerCar.GetComponent<Rigidbody>().isKinematic = true;
            yield return new WaitForSeconds(2);
            GetComponent<Animator>().SetBool("IsWalk", true);
            GetComponent<Patrol>().enabled = true;
        }
    }
}
