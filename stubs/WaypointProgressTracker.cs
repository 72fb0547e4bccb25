// Stand-in for the Standard Assets waypoint progress tracker, not the asset itself: there is no
// waypoint circuit, so progress is measured along the car's own heading.
using UnityEngine;

public class WaypointProgressTracker : MonoBehaviour
{
    /// <summary>Starts at the car's z at Start and grows by its movement along its forward direction.</summary>
    public float progressDistance;

    Vector3 lastPosition;

    void Start()
    {
        lastPosition = transform.position;
        progressDistance = lastPosition.z;
    }

    void Update()
    {
        progressDistance += Vector3.Dot(transform.position - lastPosition, transform.forward);
        lastPosition = transform.position;
    }
}
