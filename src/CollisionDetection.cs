/*
 * When an object tagged Player enters this trigger, the object's MeshCollider is switched off and
 * the object is hidden after a short delay, with its MapMarker cleared first on the first level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameObject.GetComponent<MeshCollider>().enabled = false;
            StartCoroutine("AfterCollision");
        }
    }

    IEnumerator AfterCollision()
    {
        if (ScoreCollector.IsFirstLevel == true)
        {
            gameObject.GetComponent<MapMarker>().isActive = false;
        }
        // The object stays visible for 0.3 seconds of scaled game time before it is deactivated.
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
