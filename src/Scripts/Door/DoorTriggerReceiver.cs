/*
 * Forwards trigger enter and exit events from this collider to its door, passing itself so the
 * door can record order.
 */
using UnityEngine;


public class DoorTriggerReceiver : MonoBehaviour
{
    public Door door;

    void Reset()
    {
        var parentDoor = transform.parent.GetComponent<Door>();
        if (parentDoor != null)
            door = parentDoor;
    }

    void OnTriggerEnter(Collider other)
    {
        door.OnEnter(other, this);
    }

    void OnTriggerExit(Collider other)
    {
        door.OnExit(other, this);
    }
}
