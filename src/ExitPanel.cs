/*
 * Runs the back-button exit flow: Escape opens the exit panel, and ExitBool records that it is
 * open so the next press closes it. The panel's buttons quit the app, close the panel or open
 * store pages. Awake stops the screen from sleeping, and Start refreshes the IAS banners every
 * five seconds after a two-second delay.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour
{

    public GameObject ExitPanelObj;
    public bool ExitBool;
    public string BundleID;
    // Use this for initialization
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        // resetIas is invoked by its name as a string, so renaming the method silently stops the
        // repeating refresh.
        InvokeRepeating("resetIas", 2f, 5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !ExitBool)
        {
            ExitPanelObj.SetActive(true);
            ExitBool = true;
        }
        else if (ExitBool && Input.GetKeyDown(KeyCode.Escape))
        {
            ExitPanelObj.SetActive(false);
            ExitBool = false;
        }
    }

    void resetIas()
    {
        IAS_Manager.Instance.ResetMainBanners();
        IAS_Manager.Instance.ResetBackscreenBanners();
    }
    public void Exit()
    {
        Application.Quit();
        
    }

    public void NO()
    {
        ExitPanelObj.SetActive(false);
        ExitBool = false;
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegamesstudio.racinggame");
    }

    public void OnMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }
}
