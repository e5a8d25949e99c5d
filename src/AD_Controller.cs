/*
 * Drives ads and ad removal for the game: a bottom banner is built at wake-up unless the NO_ADS
 * preference is 1, and interstitials are loaded and shown on request, with a cross-promotion
 * object shown instead while flg_promotead is set. Start adds a timestamp query to the campaign
 * URL and fetches it in a coroutine; a matching entry can set NO_ADS to 1, show its message in
 * text1 and hide the banner. A redeemed Batch offer with a NO_ADS feature does the same. NO_ADS is
 * read again on each show and load call, but the banner is only built in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Batch;
using LitJson;

public class AD_Controller : MonoBehaviour
{
    /// <summary>
    /// Stays null when NO_ADS was 1 at wake-up, so showBanner and hideBanner check it before use.
    /// </summary>
    private BannerView bannerView;
    /// <summary>
    /// Rebuilt on each loadFullAD call that gets past its guards.
    /// </summary>
    private InterstitialAd interstitial;
    private InterstitialAd video;

    private bool is_banner;
    /// <summary>
    /// Set when an interstitial finishes loading, or at once in promotion mode, and cleared after
    /// an interstitial is shown; loadFullAD does nothing while it is true, so only one ad is
    /// pending at a time.
    /// </summary>
    public bool is_fullad;

    public BatchPlugin BatchPlugin;

    public InputField textinput;
    public Text text1;

    public GameObject removeads;
    public GameObject promote;
    /// <summary>
    /// When true, loadFullAD only marks is_fullad and showFullAD opens the promote object instead
    /// of an interstitial.
    /// </summary>
    public bool flg_promotead = false;

    private bool is_videoad;

    private string campainurl = "http://promo-server.example/promote/campain.txt"; 

    void Awake()
    {
        // GetInt returns 0 when the key was never stored, so a fresh install gets a banner.
        int noads = PlayerPrefs.GetInt("NO_ADS");

        if (noads == 0)
        {
            bannerView = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }

    void Start()
    {
        // The timestamp query makes each launch request a distinct URL, so a cached copy of the
        // campaign file is not reused.
        campainurl = campainurl + "?p=" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
        StartCoroutine(CampainCheck());

        // Makes Play Games the Social platform, so the Authenticate call below goes through it.
        PlayGamesPlatform.Activate();

        // Start Batch
        BatchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;

        Config config = new Config();
        config.AndroidAPIKey = "YOUR_BATCH_API_KEY";

        BatchPlugin.StartPlugin(config);

        // authenticate user:
        Social.localUser.Authenticate((bool success) => {
        });
    }

    void Update()
    {
        // Any click or tap hides the reward message shown by an offer or campaign.
        if (Input.GetMouseButtonDown(0))
        {
            if (text1.enabled)
            {
                text1.enabled = false;
            }
        }
    }

    public void showBanner()
    {
        is_banner = true;
        int noads = PlayerPrefs.GetInt("NO_ADS");

        // The banner stays hidden once NO_ADS is 1, even if it was built earlier in this session.
        if (noads == 1)
        {
            return;
        }

        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public void hideBanner()
    {
        is_banner = false;

        if (bannerView != null)
        {
            bannerView.Hide();
        }        
    }

    /// <summary>
    /// Guards run in order: promotion mode marks an ad ready without loading, an already-ready ad
    /// is kept, and NO_ADS of 1 skips loading; otherwise a new interstitial is requested and
    /// onFullAdMobLoaded sets the ready flag later.
    /// </summary>
    public void loadFullAD()
    {
        //in order to show promotion only       
        if (flg_promotead == true)
        {
            is_fullad = true;
            return;
        }        

        if (is_fullad == true)
        {
            return;
        }

        int noads = PlayerPrefs.GetInt("NO_ADS");

        if (noads == 1)
        {
            return;
        }

        // The previous interstitial is destroyed before it is replaced.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        AdRequest request = new AdRequest.Builder().Build();
        // The handler is attached before LoadAd so the load callback can set is_fullad.
        interstitial.AdLoaded += new EventHandler<EventArgs>(onFullAdMobLoaded);
        interstitial.LoadAd(request);        
    }

    void onFullAdMobLoaded(object sender, EventArgs e)
    {
        is_fullad = true;
    }

    /// <summary>
    /// Does nothing unless loadFullAD has marked an ad ready. In promotion mode it activates the
    /// promote object and calls ShowPromote, leaving is_fullad true; otherwise it shows a loaded
    /// interstitial and clears the flag so the next loadFullAD fetches a new one.
    /// </summary>
    public void showFullAD()
    {
        if (is_fullad == false)
        {
            return;
        }

        if (flg_promotead == true)
        {
            promote.SetActive(true);
            promote.GetComponent<CrossPromote>().ShowPromote();
            return;
        }

        int noads = PlayerPrefs.GetInt("NO_ADS");

        if (noads == 1)
        {
            return;
        }

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            is_fullad = false;
        }
    }

    /// <summary>
    /// For each NO_ADS feature in the offer it stores NO_ADS as 1, shows the offer's reward_message
    /// in text1 and hides the banner; the dictionary indexer throws when reward_message is missing
    /// from the additional parameters.
    /// </summary>
    private void BatchRedeemAutomaticOffer(Offer offer)
    {
        // Récupère les paramètres additionnels de l'offre
        Dictionary<string,string> data = offer.AdditionalParameters;
        
        // Récupère le contenu dans le dictionnaire
        string reward_msg = data["reward_message"];

        // ✅ : On peut récupérer les features de l'offre
        foreach ( Feature feature in offer.Features )
        {
            // Je récupère la référence ainsi que la valeur de mon bonus
            string featureReference = feature.Reference ;
            string featureValue = feature.Value ;                        
            
            // A vous de distribuer votre feature
            if (featureReference == "NO_ADS")
            {
                PlayerPrefs.SetInt("NO_ADS", 1);
                // Save writes the preference at once rather than at quit.
                PlayerPrefs.Save();

                text1.enabled = true;
                text1.text = reward_msg;

                if (bannerView != null)
                {
                    bannerView.Hide();                    
                }
            }
        }
        
        // ✅ : On peut récupérer les ressources de l'offre
        foreach ( Resource resource in offer.Resources )
        {
            // Je récupère la référence ainsi que la valeur de mon bonus
            string resourceReference = resource.Reference ;
            int resourceQuantity = resource.Quantity ;
        }
    }

    /// <summary>
    /// Runs once per launch; on a network error nothing changes, including the old flag.
    /// </summary>
    IEnumerator CampainCheck()
    {
        WWW www;
        www = new WWW(campainurl);
        yield return www;

        // old is 0 until a campaign fetch has succeeded once, so it marks the first launch.
        int old = PlayerPrefs.GetInt("old");

        if (www.error == null)
        {
            List<object> gList = Deserialize(www.text);

            foreach (object g in gList)
            {
                Dictionary<string, object> entry = (Dictionary<string, object>)g;

                string gameid = (string)entry["id"];

                string available = (string)entry["available"];

                string newOnly = (string)entry["new"];

                string msg = (string)entry["message"];

                if (gameid == "com.zalretec.waterga")
                {  
                    if (available == "yes")
                    {
                        // Entries with new set to yes apply only while old is 0; entries with new
                        // set to no apply on every successful check. On a second launch old is 1,
                        // so only a no entry removes ads.
                        if ((newOnly == "yes" && old == 0) || (newOnly == "no"))
                        {
                            PlayerPrefs.SetInt("NO_ADS", 1);
                            PlayerPrefs.Save();

                            text1.enabled = true;
                            text1.text = msg;

                            hideBanner();
                        }                        
                    }
                    // Stops at the first entry with the matching id, whether or not it applied.
                    break;
                }
            }

            // Set after any successful fetch, even when no entry matched.
            PlayerPrefs.SetInt("old", 1);
            PlayerPrefs.Save();           
        }
    }

    /// <summary>
    /// Returns the data array of a JSON object; a body that is not an object, or that lacks a data
    /// key, yields an empty list, and a data value that is not a list makes the cast throw.
    /// </summary>
    private List<object> Deserialize(string response)
    {
        var dict = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
        object data;
        List<object> results = new List<object>();
        if (dict != null && dict.TryGetValue("data", out data))
        {
            results = (List<object>)data;
        }
        return results;
    }    
}
