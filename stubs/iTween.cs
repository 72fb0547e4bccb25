// Stand-in for the iTween animation library, not iTween itself: MoveTo glides an object's position
// to a target over a time on game time; a new call replaces the running move.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float startTime, duration;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween move = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        move.from = target.transform.position;
        move.to = position;
        move.startTime = Time.time;
        move.duration = time;
        move.enabled = true;
    }

    void Update()
    {
        float t = duration <= 0 ? 1 : (Time.time - startTime) / duration;
        transform.position = Vector3.Lerp(from, to, t);
        if (t >= 1) enabled = false;
    }
}
