/*
 * Keeps one ad-loading overlay alive across scene loads. The first instance becomes the static
 * Instance and later copies destroy their own GameObject. ShowLoading_Advert shows the overlay,
 * waits four seconds, shows an interstitial and requests the next one through AdmobManager, then
 * closes the overlay's animation.
 */
using UnityEngine;
using System.Collections;

public class AdvertLoadingCode : MonoBehaviour
{
    public static AdvertLoadingCode Instance;
    public GameObject Loading_AdvertScreen;
    /// <summary>
    /// Reset to false each time the overlay is shown and set true only at the end of
    /// LoadingAdvertPanel, 4.2 s of scaled time later.
    /// </summary>
    public bool Ad_showen;
    public Animator Advert_Animator;
    // Use this for initialization
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
            Debug.Log("Another AdvertLoadingCode tried to create an instance but one already exists!");
        }
    }

    void Start()
        
    {
        Ad_showen = false;

    }

    // Update is called once per frame
    void Update()
    {



    }

    public void ShowLoading_Advert()
    {
        Ad_showen = false;
        Loading_AdvertScreen.SetActive(true);
        StartCoroutine(LoadingAdvertPanel());
    }

    IEnumerator LoadingAdvertPanel()
    {


        Advert_Animator.SetBool("BoolClose", false);



        yield return new WaitForSeconds(4);
        AdmobManager.instance.ShowInterstitial();
        AdmobManager.instance.RequestInterstitial(false);
        yield return new WaitForSeconds(0.2f);
        Advert_Animator.SetBool("BoolClose", true);
        Ad_showen = true;
    }
    public void show_MyAds()
    {
        AdmobManager.instance.ShowInterstitial();
        AdmobManager.instance.RequestInterstitial(false);
    }

}
