/*
 * Handles clicks on the car selection screen, and the action set in the inspector decides what
 * each button does. Model and colour buttons forward to the BikeSelectionRoom component on
 * FrontScreenGuiCamera, which is looked up by name on every click. Starting a race above level 1
 * first swaps the chooser panel for a new-or-continue panel. That panel's buttons either reset
 * Globals.level to 1 or keep it, and then call Globals.StartRace.
 */
using UnityEngine;

public class carSelectionMenu : MonoBehaviour
{
    
    public enum carMenu
    {
        none,
        NextCar,
        PrevCar,
        NextColor,
        PrevColor,
        StartRace,
        StartNew,
        Continue,
        MoreGames
    }
    
    public carMenu action = carMenu.none;
    
    /// <summary>
    /// A button left at none matches no case and does nothing when clicked.
    /// </summary>
    private void OnClick()
    {
        switch (action) {
            case carMenu.NextCar:
                nextCar();
                break;
            case carMenu.NextColor:
                nextColor();
                break;
            case carMenu.PrevCar:
                prevCar();
                break;
            case carMenu.PrevColor:
                prevColor();
                break;
            case carMenu.StartRace:
                startRace();
                break;
            case carMenu.StartNew:
                StartNew();
                break;
            case carMenu.Continue:
                ContinueLast();
                break;
            case carMenu.MoreGames:
                MoreGamesCase();
                break;
        }
    }
    
    private void nextCar()
    {
        GameObject.Find("FrontScreenGuiCamera").GetComponent<BikeSelectionRoom>().NextModel();
    }
    
    private void nextColor()
    {
        GameObject.Find("FrontScreenGuiCamera").GetComponent<BikeSelectionRoom>().NextColor();
    }
    
    private void prevCar()
    {
        GameObject.Find("FrontScreenGuiCamera").GetComponent<BikeSelectionRoom>().PreviousModel();
    }
    
    private void prevColor()
    {
        GameObject.Find("FrontScreenGuiCamera").GetComponent<BikeSelectionRoom>().PreviousColor();
    }
    
    private void MoreGamesCase()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }
    
    private void startRace()
    {
        // Above level 1, the chooser panel is pushed to z -1000 and the new-or-continue panel is
        // moved to the origin, so the race does not start yet. At level 1 the loading advert
        // overlay is shown and the race starts straight away.
        if(Globals.level > 1)
        {
            GameObject.Find("UIRoot/Camera/Anchor/Panel/choosing").transform.localPosition = new Vector3(0, 0, -1000);
            GameObject.Find("UIRoot/Camera/Anchor/Panel/newOrContinue").transform.localPosition = Vector3.zero;
        }
        else
        {
            AdvertLoadingCode.Instance.ShowLoading_Advert();
            Globals.StartRace();
        }
    }
    
    private void StartNew()
    {
        Globals.level = 1;
        Globals.StartRace();
    }
    
    private void ContinueLast()
    {
        Globals.StartRace();
    }
}
