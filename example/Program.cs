/*
 * Builds the scene in code the way the Inspector would wire it, then feeds each line of standard
 * input to Play until input ends. Build resets the engine, creates every object and fills the
 * scripts' reference fields, and only then starts play, so each Awake and OnEnable already sees
 * its references. Play either advances time or sends one message to a named object, then prints
 * one status line. The tests call Build and Play directly.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the scene as the Inspector wires it, then plays the player's typed taps.
public static class Program
{
    public static Boost_Click Nitro;
    public static CoinsOffersPanel Offers;

    public static void Main()
    {
        Build();
        for (string line; (line = Console.ReadLine()) != null;)
            Play(line);
    }

    public static void Build()
    {
        // Clearing first lets Build run again for each test without objects, coroutines or a time
        // scale left over from the last scene.
        Engine.Clear();
        // SoundController plays clicks at Camera.main's position, so without this tagged camera a
        // click sound throws a NullReferenceException.
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var game = new GameObject("GameController");
        var controller = game.AddComponent<GameController>();
        controller.soundController = game.AddComponent<SoundController>();
        controller.soundController.ButtonClick = new AudioClip { name = "ButtonClick" };
        controller.storeManager = game.AddComponent<StoreManager>();
        new GameObject("Admob") { tag = "Admob" }.AddComponent<Zalrotro.IntegrationManager>();
        new GameObject("Back").AddComponent<Back_To_Levels>();
        new GameObject("PausePanel").AddComponent<BaseUI>();

        Nitro = new GameObject("Nitro").AddComponent<Boost_Click>();
        Nitro.Nitro_Value = new GameObject("NitroGauge").AddComponent<Image>();
        Nitro.Blur_Handler = new GameObject("Blur");
        Nitro.Blur_Handler.AddComponent<MotionBlur>().blurAmount = 0.1f;
        Nitro.Nitro_Sound = new AudioClip { name = "Nitro" };

        Offers = new GameObject("CoinsOffers").AddComponent<CoinsOffersPanel>();
        Offers.ref_timeRemaining = new GameObject("TimeRemaining").AddComponent<Text>();
        Offers.ref_timeRemaining.text = "50 dollars";
        Offers.videoBtn = new GameObject("VideoButton").AddComponent<Image>();
        Offers.ref_basicPackbtn = new GameObject("BasicPack");
        Offers.ref_basicPackbtn.AddComponent<Button>();
        // These objects are created inactive, so Engine.Play does not enable them and
        // GameObject.Find cannot reach them until the panel shows them.
        Offers.ref_coinsParticles = Hidden("CoinsParticles");
        Offers.ref_congratesPanel = Hidden("CongratsPanel");
        Offers.ref_congratesPanel.AddComponent<CongratsPanel>().ref_message = Offers.ref_congratesPanel.AddComponent<Text>();
        Offers.ref_MiniPanel = Hidden("MiniPanel");
        Offers.ref_MiniPanel.AddComponent<MiniPanel>().ref_message = Offers.ref_MiniPanel.AddComponent<Text>();
        Offers.CoinSound = new AudioClip { name = "Coins" };
        Engine.Play();
    }

    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    // "OBJECT MESSAGE [ARGUMENT]" taps an object; "wait SECONDS" lets the game run.
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) return;
        if (words[0] == "wait")
        {
            // Invariant culture makes "wait 2.7" read the dot as the decimal point whatever the
            // machine's locale.
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else
        {
            var target = GameObject.Find(words[0]);
            if (target == null)
            {
                Console.WriteLine("There is no object named " + words[0]);
                return;
            }
            // The optional third word is sent as a bool if it parses as one, else as an int, so
            // "Nitro OnPress true" sends true and "CoinsOffers BtnClicked 1" sends 1; any other
            // word makes int.Parse throw.
            target.SendMessage(words[1], words.Length < 3 ? null : bool.TryParse(words[2], out var press) ? press : int.Parse(words[2]));
            // Each tap is followed by 0.2 seconds, which is twelve frames at the stub's 60 per
            // second, so its effects show in the status line.
            Engine.Run(0.2f);
        }
        var congrats = Offers.ref_congratesPanel;
        var mini = Offers.ref_MiniPanel;
        // Line breaks in messages become spaces, so each input gives exactly one output line; any
        // video-button colour other than white prints as grey.
        Console.WriteLine(($"dollars {PlayerPrefs.GetInt("Dollars", 0)} | timeScale {Time.timeScale} | nitro {Nitro.Nitro_Value.fillAmount:0.00}"
            + $" | blur {Nitro.Blur_Handler.GetComponent<MotionBlur>().blurAmount:0.00} | offer {Offers.ref_timeRemaining.text}"
            + $" | congrats {(congrats.activeSelf ? congrats.GetComponent<CongratsPanel>().ref_message.text : "hidden")}"
            + $" | mini {(mini.activeSelf ? mini.GetComponent<MiniPanel>().ref_message.text : "hidden")}"
            + $" | video {(Offers.videoBtn.color == Color.white ? "white" : "grey")}").Replace("\n", " "));
    }
}
