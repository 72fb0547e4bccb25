/*
 * Holds off the MyAICar component on this object until GameSettings.started is true. After two
 * seconds it polls every 0.1 seconds, then enables MyAICar, stops polling and disables itself.
 */
using UnityEngine;

public class EnableMyAICar : MonoBehaviour
{
    private MyAICar myAICarScript;

    private void Start()
    {
        this.myAICarScript = this.gameObject.GetComponent("MyAICar") as MyAICar;
        this.InvokeRepeating("EnableMyAICarScripts", 2f, 0.1f);
    }

    private void EnableMyAICarScripts()
    {
        if (GameSettings.started)
        {
            this.myAICarScript.enabled = true;
            this.CancelInvoke();
            this.enabled = false;
        }
    }
}
