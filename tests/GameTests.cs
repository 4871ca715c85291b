/*
 * Drives the game through Program's scene and checks printed output, PlayerPrefs and component
 * state for the back and pause buttons, the nitro boost and the coins-offers panel. xUnit creates
 * a new instance per test, so each test starts from a freshly built scene, with Console redirected
 * into a buffer and PlayerPrefs wiped. Taps go through Program.Play, which also runs 0.2 seconds
 * of frames, so the expected values include that time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time over the engine's static scene and PlayerPrefs.
public class GameTests
{
    readonly StringWriter output = new();

    public GameTests()
    {
        Console.SetOut(output);
        // Wiping also rewrites the stub's prefs file, so dollars and claim times start empty and
        // earlier runs cannot leak in.
        PlayerPrefs.DeleteAll();
        Program.Build();
    }

    static int Dollars => PlayerPrefs.GetInt("Dollars", 0);
    static Text Congrats => Program.Offers.ref_congratesPanel.GetComponent<CongratsPanel>().ref_message;
    static string Offer => Program.Offers.ref_timeRemaining.text;

    /// <summary>
    /// Sets the bonus claim time the given number of minutes in the past, stored as
    /// DateTime.ToBinary text, which the cooldown tests rely on.
    /// </summary>
    static void Claimed(int minutesAgo) =>
        PlayerPrefs.SetString("NowDate", DateTime.Now.AddMinutes(-minutesAgo).ToBinary().ToString());

    [Fact]
    public void BackButtonLoadsLevelSelection()
    {
        Program.Play("Back OnClick");
        Assert.Contains("scene Level_Sellection", output.ToString());
    }

    [Fact]
    public void ResumeRestoresTimeAndHidesPauseMenu()
    {
        Time.timeScale = 0;
        Program.Play("PausePanel resume");
        Assert.Equal(1, Time.timeScale);
        // Find skips inactive objects, so null here means the pause panel was hidden.
        Assert.Null(GameObject.Find("PausePanel"));
    }

    [Theory]
    [InlineData("mainmenu", "MainMenu")]
    [InlineData("restart", "level2")]
    public void PauseMenuExitShowsInterstitialThenLoads(string button, string scene)
    {
        Time.timeScale = 0;
        Program.Play("PausePanel " + button);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("interstitial ad\nscene " + scene, output.ToString());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void NoInterstitialWhenAdsBoughtOrNoAdmob(bool adsBought)
    {
        if (adsBought) PlayerPrefs.SetInt("AddsBought", 1);
        else GameObject.Find("Admob").tag = "Untagged";
        Program.Play("PausePanel mainmenu");
        Assert.DoesNotContain("interstitial", output.ToString());
        Assert.Contains("scene MainMenu", output.ToString());
    }

    [Fact]
    public void NitroBoostsForThreeSeconds()
    {
        var blur = Program.Nitro.Blur_Handler.GetComponent<MotionBlur>();
        Program.Play("Nitro OnPress true");
        Assert.Contains("sound Nitro", output.ToString());
        // After the tap's 0.2 seconds, the full gauge has begun draining and the blur has risen
        // from its starting 0.1.
        Assert.InRange(Program.Nitro.Nitro_Value.fillAmount, 0.85f, 0.9f);
        Assert.InRange(blur.blurAmount, 0.15f, 0.2f);
        // At 2.9 seconds in, the boost is still on. At 0.2 seconds later, past three seconds, it
        // has ended: the gauge is empty and the blur is falling.
        Program.Play("wait 2.7");
        Assert.True(Program.Nitro.Boost_Is_Press);
        Assert.Equal(0.75f, blur.blurAmount);
        Program.Play("wait 0.2");
        Assert.False(Program.Nitro.Boost_Is_Press);
        Assert.Equal(0, Program.Nitro.Nitro_Value.fillAmount);
        Assert.InRange(blur.blurAmount, 0.6f, 0.74f);
    }

    [Fact]
    public void LowGaugeGivesNoBoostOrSound()
    {
        // A gauge of 0.1 is too low to boost, so pressing leaves the blur at 0.1.
        Program.Nitro.Nitro_Value.fillAmount = 0.1f;
        Program.Play("Nitro OnPress true");
        Assert.DoesNotContain("sound Nitro", output.ToString());
        Assert.False(Program.Nitro.Boost_Is_Press);
        Assert.Equal(0.1f, Program.Nitro.Blur_Handler.GetComponent<MotionBlur>().blurAmount);
    }

    [Fact]
    public void FreeBonusPaysThenCountsDownAnHour()
    {
        Program.Play("CoinsOffers BtnClicked 0");
        Assert.Equal(50, Dollars);
        Assert.Equal("You have been awarded with 50 dollars.", Congrats.text);
        Assert.True(Program.Offers.ref_congratesPanel.activeSelf);
        Program.Play("CoinsOffers disableCongratsPanel");
        Assert.False(Program.Offers.ref_congratesPanel.activeSelf);
        // The free bonus starts a one-hour wait, so a few frames later the offer text shows 59
        // whole minutes left.
        Assert.StartsWith("Collect in \n59m:", Offer);
    }

    [Fact]
    public void TapDuringCooldownOpensMiniPanelAndPaysNothing()
    {
        // A claim made ten minutes ago leaves about 49 minutes and some seconds, hence the "49m:"
        // prefix.
        Claimed(10);
        Program.Play("CoinsOffers BtnClicked 0");
        Assert.Equal(0, Dollars);
        Assert.True(Program.Offers.ref_MiniPanel.activeSelf);
        Assert.StartsWith("Come back in 49m:", Program.Offers.ref_MiniPanel.GetComponent<MiniPanel>().ref_message.text);
    }

    [Fact]
    public void BonusReturnsOnceAWholeHourHasPassed()
    {
        var button = Program.Offers.ref_basicPackbtn.GetComponent<Button>();
        button.interactable = false;
        Claimed(59);
        // Six frames let the panel refresh its text from the new claim time.
        Program.Play("wait 0.1");
        // A claim made 59 minutes ago leaves under one minute, and the button stays disabled.
        Assert.StartsWith("Collect in \n0m:", Offer);
        Assert.False(button.interactable);
        // Past the hour, the offer text and button come back and one claim pays 50. A second tap
        // then meets the new cooldown and shows the mini panel instead.
        Claimed(61);
        Program.Play("wait 0.1");
        Assert.Equal("50 dollars", Offer);
        Assert.True(button.interactable);
        Program.Play("CoinsOffers BtnClicked 0");
        Assert.Equal(50, Dollars);
        Program.Play("CoinsOffers BtnClicked 0");
        Assert.Equal(50, Dollars);
        Assert.True(Program.Offers.ref_MiniPanel.activeSelf);
    }

    [Theory]
    [InlineData(1, 100)]
    [InlineData(2, 250)]
    public void RewardedVideoPaysItsButton(int button, int dollars)
    {
        // Starting at 10 shows that the reward is added to the balance rather than written over
        // it.
        PlayerPrefs.SetInt("Dollars", 10);
        Program.Play("CoinsOffers BtnClicked " + button);
        Assert.Equal(10 + dollars, Dollars);
        Assert.Equal($"You have been awarded with {dollars} dollars", Congrats.text);
        Assert.True(Program.Offers.ref_coinsParticles.activeSelf);
    }

    [Theory]
    [InlineData("Skipped", "You skipped the Reward!")]
    [InlineData("Failed", "Sorry!\n The Reword is not loaded")]
    public void UnfinishedVideoPaysNothingAndIsAnsweredOnce(string result, string message)
    {
        Zalrotro.IntegrationManager.Instance.videoResult = result;
        Program.Play("CoinsOffers BtnClicked 1");
        Assert.Equal(message, Congrats.text);
        Assert.Equal(0, Dollars);
        Congrats.text = "";
        // Firing the stub's callback again without a tap must leave the message untouched, so the
        // panel answers only one video result.
        Zalrotro.IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash", 100);
        Assert.Equal("", Congrats.text);
    }

    [Fact]
    public void VideoButtonTintFollowsVideoAvailability()
    {
        var panel = Program.Offers.gameObject;
        Zalrotro.IntegrationManager.Instance.videoAvailable = false;
        // Hiding and showing the panel makes the stub call OnEnable again, so the tint is
        // rechecked against the new availability.
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal(Color.grey, Program.Offers.videoBtn.color);
        Zalrotro.IntegrationManager.Instance.videoAvailable = true;
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal(Color.white, Program.Offers.videoBtn.color);
    }

    [Fact]
    public void CloseButtonHidesOffersPanel()
    {
        Program.Play("CoinsOffers disableMe");
        Assert.False(Program.Offers.gameObject.activeSelf);
        Assert.Contains("sound ButtonClick", output.ToString());
    }
}
