/*
 * Responds to colliders entering this trigger by checking the tag of their root object. Objects
 * tagged CompCar are switched off at once. For the Player, it shows a message, waits two seconds
 * and then restarts the level through GameSettings.
 */
using System.Collections;
using UnityEngine;

public class BottomColliderScript : MonoBehaviour
{
    public GameSettings gameSettings;
    public GameObject messagesGo;
    private UILabel messages;

    private void Awake()
    {
        this.messages = this.messagesGo.GetComponent<UILabel>();
    }

    /// <summary>
    /// Unity runs an IEnumerator trigger handler as a coroutine, so the two-second wait does not
    /// block play; roots with any other tag are left alone.
    /// </summary>
    private IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.transform.root.gameObject.tag == "CompCar")
        {
            other.transform.root.gameObject.SetActive(false);
        }
        else if (other.transform.root.gameObject.tag == "Player")
        {
            this.messages.text = "Car out of track ... Restarting level !";
            yield return new WaitForSeconds(2f);
            this.gameSettings.RestartLevel();
        }
    }
}
