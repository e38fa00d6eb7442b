/*
 * Finds the GameState object at start and, when an object named People enters this trigger,
 * reports a pickup to it and destroys this object.
 */
using UnityEngine;

public class MediosPick : MonoBehaviour
{
    GameObject goGS;

    // Use this for initialization
    void Start ()
    {
        goGS = GameObject.FindWithTag("GameState");
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.name == "People")
        {
            goGS.GetComponent<GameState>().MediaPickUp();
            Destroy(gameObject);
        }
    }
}
