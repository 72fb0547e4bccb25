/*
 * Public handlers fade the options panel and race-finish menu in or out with TweenAlpha, reload
 * the current level or load level 1, and open web pages; O toggles the options panel.
 */
using UnityEngine;

public class NGUIButtonMethods2 : MonoBehaviour {

    public GameObject gameOptions;
    UIWidget gameOptionsWidget;

    public GameObject raceFinishMenu;

    void Awake()
    {
        gameOptionsWidget = gameOptions.GetComponent<UIWidget>();
    }

    public void LoadCarSelectMenu()
    {
        TweenAlpha.Begin(raceFinishMenu, 0.1f, 0);
        Application.LoadLevel(1);   
    }

    public void ShowGameOptionsWidget()
    {
        TweenAlpha.Begin(gameOptions, 0.2f, 1);
        TweenAlpha.Begin(raceFinishMenu, 0.1f, 0);
    }

    public void RestartLoadedLevel()
    {
        // Zero duration makes the menu transparent at once, before the reload.
        TweenAlpha.Begin(raceFinishMenu, 0f, 0);
        Application.LoadLevel(Application.loadedLevel);   
    }

    public void GoToSeldeliaGames()
    {
        Application.OpenURL("http://www.game-studio.example/");
    }

    public void GoToDownloadGame()
    {
        Application.OpenURL("http://www.game-studio.example/XSpeedRaceShift/XSRS/x-speed-race-shift.html");
    }

    public void CloseGameOptions()
    {
        TweenAlpha.Begin(gameOptions, 0.1f, 0);
    }

    public void CloseRaceFinishMenu()
    {
        TweenAlpha.Begin(raceFinishMenu, 0.1f, 0);
    }

    void Update()
    {
        if (Input.GetKeyUp("o"))
        {
            // Only a fully transparent panel fades in; at any other alpha, even partway through a
            // fade, O fades it out over 0.1 s.
            if (gameOptionsWidget.alpha == 0)
            {
                TweenAlpha.Begin(gameOptions, 0.2f, 1);
            }
            else
            {
                TweenAlpha.Begin(gameOptions, 0.1f, 0);
            }
        }
    }
}
