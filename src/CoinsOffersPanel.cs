/*
 * Runs a coin offers panel that gives a free 50-coin bonus once per hour and two rewarded-video
 * offers. The free bonus cooldown is stored in PlayerPrefs under "NowDate" as a DateTime binary
 * string. Once that key exists, Update calls checkTimeStatus each frame, which calls checkDay to
 * refresh Difference and then sets the countdown text and canCall. Button taps go through
 * BtnClicked and btnPressed, while Zalrotro.IntegrationManager reports video results back to
 * OnRewardedVideo. btn_Index is shared state that showRewardPOP, disableCongratsPanel and
 * WatchVideoo read later, so BtnClicked must set it before any of them run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinsOffersPanel : MonoBehaviour
{
    /// <summary>
    /// Set by the first panel to be enabled; a later enabled panel does not replace it.
    /// </summary>
    public static CoinsOffersPanel instance;
    public System.DateTime CurrentTime;
    public System.DateTime PreviousTime;

    System.DateTime OldDate;
    System.DateTime currentDate;
    /// <summary>
    /// Filled only by checkDay, so it stays a zero TimeSpan until a timestamp has been stored.
    /// </summary>
    System.TimeSpan Difference;

    public Text ref_timeRemaining;
    public Image videoBtn;

    public GameObject ref_congratesPanel;
    public GameObject ref_basicPackbtn;
    public GameObject ref_coinsParticles;
    public GameObject ref_MiniPanel;

    // Sound
    public AudioClip CoinSound;
  

    /// <summary>
    /// Gates the free bonus. It starts true, so the very first claim works before any timestamp
    /// exists, and checkTimeStatus overwrites it each frame after that.
    /// </summary>
    bool canCall = true;
    bool canAllow = true;

    int btn_Index;

    private void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Ad availability is checked only on enable, so the tint does not change while the panel
        // stays open.
        if (isAdAvailable())
        {
            videoBtn.color = Color.white;
        }
        else
        {
            videoBtn.color = Color.grey;
        }
    }

    void Awake()
    {
        GameController.Instance.ref_coinsOfferPanel = this;
    }

    void Start()
    {
        checkDay();
    }

    // Update is called once per frame
    void Update()
    {
        // Until the first free claim writes the timestamp, no countdown runs and canCall keeps its
        // current value.
        if (!PlayerPrefs.HasKey("NowDate"))
            return;

        checkTimeStatus();
    }

    public void BtnClicked(int btn_ID)
    {
        btn_Index = btn_ID;
        StartCoroutine(btnPressed(btn_Index));
    }

    IEnumerator btnPressed(int id)
    {
        if (GameController.Instance.soundController != null)
        { 
            GameController.Instance.soundController.PlayButtonClick();
        }
        // The short wait lets the click sound start before panels change.
        yield return new WaitForSeconds(0.1f);
        switch (id)
        {
            case 0:
                // When the bonus is locked, the mini panel appears, showing the message that
                // checkTimeStatus last wrote.
                if (canCall)
                {
                    showRewardPOP();
                }
                else
                {
                    ref_MiniPanel.SetActive(true);
                }
                if (canCall)
                {
                    canCall = false;
                }
                break;
            case 1:
                // Cases 1 and 2 make the same call because WatchVideoo reads btn_Index to choose
                // the reward amount.
                WatchVideoo();
                break;
            case 2:
                WatchVideoo();
                break;
        }
    }



    public void disableMe()
    {
        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.PlayButtonClick();
        }
        gameObject.SetActive(false);
    }

    public void showRewardPOP()
    {
        // Only the free bonus adds coins here. Video rewards are added in OnRewardedVideo.
        if (btn_Index == 0)
        {
            ref_congratesPanel.GetComponent<CongratsPanel>().ref_message.text = "You have been awarded with 50 dollars.";
            if (GameController.Instance.storeManager != null)
            {
                GameController.Instance.storeManager.addCoins(50);
            }
            // Written at the claim too, so Update keeps the bonus locked while the congrats panel is open.
            updateTime();
        }

        ref_coinsParticles.SetActive(true);
        ref_congratesPanel.SetActive(true);
        AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);
    }

    public void disableCongratsPanel()
    {
        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.PlayButtonClick();
        }
        if (btn_Index == 0)
        {
            ref_coinsParticles.SetActive(false);
            ref_congratesPanel.SetActive(false);
            // Only the free bonus starts the cooldown, and the timestamp is written again when the
            // congrats panel is closed, so the hour counts from then.
            startTimer();
        }
        else
        {
            ref_coinsParticles.SetActive(false);
            ref_congratesPanel.SetActive(false);
        }
        ref_MiniPanel.SetActive(false);
    }

    void startTimer()
    {
        canCall = true;
        updateTime();
    }

    void showPOPUP()
    {
        interactFalse();
    }

    public void updateTime()
    {
        // ToBinary keeps the DateTime kind, and FromBinary in checkDay reads it back.
        PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());
    }

    public void checkTimeStatus()
    {
        checkDay();
        // The free bonus becomes available again once a whole hour (Hours >= 1) or any whole day
        // has passed.
        if (Difference.Days > 0 || Difference.Hours >= 1)
        {
            ref_timeRemaining.text = "50 dollars";
            interactTrue();
        }
        else
        {
            // For example, 12m 30s elapsed shows "47m:29s", and zero elapsed shows "59m:59s".
            ref_timeRemaining.text = "Collect in \n" + (59 - Difference.Minutes) + "m:" + (59 - Difference.Seconds) + "s";
            if (ref_MiniPanel.GetComponent<MiniPanel>() != null)
            {
                ref_MiniPanel.GetComponent<MiniPanel>().ref_message.text = "Come back in " + (59 - Difference.Minutes) + "m:" + (59 - Difference.Seconds) + "s\nOR Watch Video to earn dollars";
            }
            // This clears only canCall and leaves the button interactable, so a tap reaches
            // btnPressed and opens the mini panel.
            interactFalse();
        }
    }

     void interactTrue()
    {
        canCall = true;
        ref_basicPackbtn.GetComponent<Button>().interactable = true;
    }

    void interactFalse()
    {
        canCall = false;
    }

    //Check time intervals
    public void checkDay()
    {
        if (!PlayerPrefs.HasKey("NowDate"))
            return;

        currentDate = System.DateTime.Now;
        // Convert.ToInt64 throws if the stored string is not a number.
        System.DateTime oldDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("NowDate")));
        // The span uses local clock time. If the clock moves back, the span is negative, the bonus
        // stays locked and the shown minutes go above 59.
        Difference = currentDate.Subtract(oldDate);
    }
    public void showTapJOY()
    {
    }

    private bool isAdAvailable()
    {
       
        // A rewarded video from either provider counts as available.
        if (Zalrotro.IntegrationManager.Instance.hasUnityAds_RewardedVideo())
        {
            return true;
        }
        if (Zalrotro.IntegrationManager.Instance.hasChartBoostAds_RewardedVideo())
        {
            return true;
        }
        return false;
    }
    private void OnRewardedVideo(string _result, string _type, int _value)
    {
        // Unsubscribing first means each video delivers at most one callback here. WatchVideoo
        // subscribes again before the next one.
        Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack -= OnRewardedVideo;

        Debug.Log("Unregisted");
        // Results are compared exactly. Any other string shows no panel.
        if (_result.Equals("Finished"))
        {
            ref_coinsParticles.SetActive(true);
            ref_congratesPanel.GetComponent<CongratsPanel>().ref_message.text = "You have been awarded with " + _value + " dollars";
            ref_congratesPanel.SetActive(true);
            if (GameController.Instance.storeManager != null)
            {
                // The amount comes from the callback value, not from btn_Index.
                GameController.Instance.storeManager.addCoins(_value);
            }
        }
        else if (_result.Equals("Skipped"))
        {
            ref_congratesPanel.GetComponent<CongratsPanel>().ref_message.text = "You skipped the Reward!";
            ref_congratesPanel.SetActive(true);

        }
        else if (_result.Equals("Failed"))
        {
            ref_congratesPanel.GetComponent<CongratsPanel>().ref_message.text = "Sorry!\n The Reword is not loaded";
            ref_congratesPanel.SetActive(true);

        }
    }


    public void WatchVideoo()
    {
        Debug.Log("Inside WatchVideoo with "+ btn_Index);
        if(btn_Index == 1)
        {
            if (Zalrotro.IntegrationManager.Instance)
            {

                // Removing before adding keeps a single subscription even after repeated taps.
                Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack -= OnRewardedVideo;
                Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack += OnRewardedVideo;
                // Button 1 asks for 100 and button 2 asks for 250. The sound plays as soon as the
                // video is requested, not when it finishes.
                Zalrotro.IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash", 100);
                AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);
            }
        }else if(btn_Index == 2)
        {

            if (Zalrotro.IntegrationManager.Instance)
            {
                Debug.Log("Inside WatchVideoo with " + btn_Index);
                Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack -= OnRewardedVideo;
                Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack += OnRewardedVideo;
                Zalrotro.IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash", 250);
                AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);
            }
        }
    }


    public void videoClickandComplete()
    {

        // Restores normal game speed before showing the reward.
        Time.timeScale = 1;
        showRewardPOP();
    }

    public void videoCompleteCB()
    {
        // showRewardPOP adds coins only when btn_Index is 0, so this path adds coins only when the
        // last button tapped was the free bonus.
        videoClickandComplete();
        if (Zalrotro.IntegrationManager.Instance)
        {
            Zalrotro.IntegrationManager.Instance.UpdateAnalytics("Rewarded_ad_working_and_Completed");
        }

        Debug.Log("The ad was successfully shown.");
    }


    public void ShowRewardedAd()
    {
    }

    void waatchVideo()
    {
        ShowRewardedAd();
    }

}
