/*
 * Builds and runs the menu and in-game interface with UIToolkit sprites. Start computes a
 * screen-based GlobalScale, creates the panels hidden and transparent, and starts PetlaGUIs, which
 * each frame reads the guiType/guiAction request pair and the escape key and starts the matching
 * show or hide coroutine. Those coroutines animate panels, switch hidden and disabled flags, and
 * in their completion callbacks clear escAction, change guiType, stop or restart time, or load
 * scenes. State shared with the game passes through gManager and fxScr (cached by getManager), the
 * soundOnOff, musicOnOff, OnlineHighScores, diffLvl and actualLevel PlayerPrefs keys, and
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds the widget references plus the flags the coroutines coordinate through. This instance and
/// uiObj survive scene loads until a return to scene 1 destroys both with DestroyImmediate.
/// </summary>
public class GUIs : MonoBehaviour
{
    //DEFINE INFO FOR MARKET
    public bool forAmazon;

    //BUTTONS
    private UIButton highScores;
    private UIButton rateMeButton;
    /// <summary>
    /// NonSerialized keeps these public fields reachable from other scripts while Unity neither
    /// saves nor shows them in the inspector.
    /// </summary>
    [NonSerialized]
    public UIButton overRestart;
    private UIButton overMainMenu;
    private UIButton pauseResume;
    private UIButton pauseMainMenu;
    private UIButton tapToContinue;
    private UIButton playButton;
    private UIButton optionsButton;
    private UIButton inGameSaveOptions;
    /// <summary>
    /// diffLevel is the touch target that cycles difficulty; diffLevelStates, created from the
    /// three names in diff_lvl, shows the image for the current state 0 to 2.
    /// </summary>
    private UIStateButton diffLevel;
    private UIStateButton diffLevelStates;
    private UIButton removeAdvertisements;
    private UIButton removeAds;
    private UIButton pause;
    private UIButton continueButton;
    private UIButton newGameButton;
    private UIButton resume;
    private UIButton toMainMenu;
    private UIToggleButton soundOnOff;
    private UIToggleButton musicOnOff;
    private UIToggleButton onlineHiScoreOnOff;
    private UIToggleButton everyPlayOnOff;
    private UIButton yes;
    private UIButton no;
    /// <summary>
    /// Invisible half-screen touch zones built in controlls; they set the public left and right
    /// flags while held.
    /// </summary>
    private UIButton Left;
    private UIButton Right;

    /// <summary>
    /// Close button of the ad overlay built in MyAds; releasing it runs MyAdsOut.
    /// </summary>
    private UIButton interstitialButton;

    //-------------------------------
    //Sprites
    private UISprite escapeLogo;
    private UISprite optionsLabel;
    private UISprite soundLabel;
    private UISprite musicLabel;
    private UISprite highScoresLabel;
    /// <summary>
    /// Sprites made from bialy.png and kept hidden (hudNull, overNull, pauseNull, yesOrNoNull,
    /// optionsNull, buttonsNull, continuedNull) serve as parentUIObject anchors, so their children
    /// position and scale with them.
    /// </summary>
    private UISprite hudNull;
    private UISprite hudScores;
    private UISprite hudLives;
    private UISprite overTlo;
    private UISprite overNull;
    private UISprite gameOver;
    private UISprite overDots;
    private UISprite pauseTlo;
    private UISprite pauseNull;
    private UISprite pauseLabel;
    private UISprite pauseDots;
    private UISprite choiceTime;
    private UISprite choiceDoots;
    private UISprite continuedNull;
    private UISprite continuedTlo;
    private UISprite choiceTlo2;
    private UISprite exitFromGame;
    private UISprite exitMM;
    private UISprite newEscape;
    private UISprite splashImg;
    private UISprite howToplay;
    private UISprite anAdrenaline;
    private UISprite pauseMenuNull;
    private UISprite tapToContinueTxT;
    private UISprite yesOrNoTlo;
    private UISprite yesOrNoTlo2;
    private UISprite hDoots;
    private UISprite yesOrNoNull;
    private UISprite optionsTlo;
    private UISprite optionsNull;
    private UISprite optionsLabelTlo;
    private UISprite buttonsNull;
    private UISprite buttonsDots1;
    private UISprite buttonsDots2;
    private UISprite buttonsDots3;
    private UISprite skullRight;
    private UISprite skullLeft;
    private UISprite LevelUpTlo;
    private UISprite LevelUpTlo2;
    private UISprite lvlSkullL;
    private UISprite lvlSkullR;
    private UISprite blackTlo;
    private UISprite splashTlo;
    private UISprite loadingImg;
    private UISprite mmTlo;
    private UISprite Loading;
    private UISprite txtFieldBackground;

    /// <summary>
    /// Two translucent panels with tap hints, shown on level 0 by hudIn through helpInfoIn.
    /// </summary>
    private UISprite helpBckgLeft;
    private UISprite helpBckgRight;
    private UISprite helpLeft;
    private UISprite helpRight;

    /// <summary>
    /// Public so game code can change HUD and level-up text; scores and lives are rewritten every
    /// frame by modifyScoresCash once gManager is set.
    /// </summary>
    public UITextInstance scores;
    public UITextInstance lives;
    public UITextInstance aLevelNumber;
    public UITextInstance aLevel;
    /// <summary>
    /// Countdown text that Counter shows before play resumes.
    /// </summary>
    public UITextInstance unpauseCounter;

    /// <summary>
    /// Skulls beside the ad overlay; the right one is mirrored with a negative x scale in MyAds.
    /// </summary>
    private UISprite interstitialSkullR;
    private UISprite interstitialSkullL;

    //devils
    [NonSerialized]
    public bool isDevils;
    private UISprite devilsR2;
    private UISprite devilsL1;
    private UISprite devilsL2;

    //angels
    [NonSerialized]
    public bool isAngels;
    private UISprite angelR1;
    private UISprite angelR2;
    private UISprite angelL1;
    private UISprite angelL2;

    //-------------------------------
    //Texts
    public UIToolkit escapesSheet;
    public UIToolkit imagesSpritesSheet;
    public UIToolkit TextKit;
    public UIText scoresTxt;
    public UIText Lives;
    private UIText warningTxt;
    private UIText txtField;
    /// <summary>
    /// fontColor tints the lives counter; levelUpColor tints both texts of the level banner.
    /// </summary>
    public Color fontColor;
    public Color warningColor;
    /// <summary>
    /// 178/255 is about 0.698, a mid grey at full opacity.
    /// </summary>
    public Color fullVerInfoColor = new Color(178f/255f,178f/255f,178f/255f,1f);
    public Color levelUpColor = new Color(178f/255f,178f/255f,178f/255f,1f);
    private UIText actualLevel;
    private UIText actualNumber;
    private UIText OptionsWarningTxt;
    private UIText unpauseCounterTxt;

    //-------------------------------
    //Text
    private UITextInstance playerNameTxt;

    private bool myAdsIsVidible;
    [NonSerialized]
    public bool soundDisabled = false;
    [NonSerialized]
    public bool musicDisabled = false;
    [NonSerialized]
    public bool onlineHiScoresDisabled = false;
    [NonSerialized]
    public bool useEnleveryPlay = false;

    public bool showADS; //On/Off Banner with ads
    /// <summary>
    /// When true, mainMenuIn and MyAdsIn reveal the remove-ads controls and continuedOrNotOut
    /// enables the main-menu one; RemoveADS clears it.
    /// </summary>
    public bool InAppPurchase;
    /// <summary>
    /// Store flags choose the rate button's link; several may be true, and the one tested last wins
    /// (forSlideMe, then forGooglePlay, forSamsungStore, forAmazon).
    /// </summary>
    public bool forGooglePlay;
    public bool forSamsungStore;
    public bool forSlideMe;
    public bool forIOS;

    /// <summary>
    /// Copied from gManager.score and gManager.lives in Update each frame.
    /// </summary>
    [NonSerialized]
    public int score = 0;
    [NonSerialized]
    public int live = 0;
    /// <summary>
    /// Held-touch flags of the two control zones, set on touch down and cleared on release inside
    /// the zone.
    /// </summary>
    [NonSerialized]
    public bool left;
    [NonSerialized]
    public bool right;

    /// <summary>
    /// Screen states; PetlaGUIs dispatches on them, and the escape handlers and yes/no buttons
    /// branch on them.
    /// </summary>
    public enum gui
    {
        levelLoad,
        mainMenu,
        options,
        pause,
        inGameOptions,
        isInGame,
        gOver,
        newGameConfirm,
        onlineHighScores
    };

    [NonSerialized]
    public gui guiType = new gui();

    //--     --//
    private bool escAction = false;
    /// <summary>
    /// True while the yes/no dialog is up; it routes escape and the No button to the matching
    /// yesOrNoOut case.
    /// </summary>
    private bool yesOrNoAction = false;

    int ratio;

    //--     --//
    [NonSerialized]
    public bool guiAction = false;
    [NonSerialized]
    public bool isLoading = true;
    public GameObject uiObj;
    [NonSerialized]
    public GameObject manager;
    [NonSerialized]
    public GameManager gManager;
    /// <summary>
    /// Lets the HUD pause button switch between pauseIn and the resume path; set by pauseIn,
    /// cleared by pauseOut and the game-over restart paths.
    /// </summary>
    private bool isPaused = false;
    private int exitParm = 0;
    /// <summary>
    /// Last score copied from gManager in modifyScoresCash.
    /// </summary>
    [NonSerialized]
    public int playerScores;
    /// <summary>
    /// When true as the pause or game-over panel finishes sliding out, the completion callback
    /// reloads scene 1 and destroys this GUI.
    /// </summary>
    [NonSerialized]
    public bool gameover = false;
    public AudioClip music;
    public AudioClip buttons, diffLvlButtons;
    public AudioClip nextLevel;

    /// <summary>
    /// Real-time sampling done in Update; deltaRealtime is the unscaled frame time the pitch ramps
    /// use, so they keep moving while Time.timeScale is 0.
    /// </summary>
    float prevTime = 0;
    float timeNow = 0;
    float deltaRealtime = 0;
    FXs fxScr;
    [NonSerialized]
    public float myPitch;
    /// <summary>
    /// Loop guards of pitchIn and pitchOut; starting either clears the other's flag, so the
    /// opposing ramp ends on its next frame.
    /// </summary>
    bool pitchingIn  = false,pitchingOut = false;

    [NonSerialized]
    public string Score = string.Empty;

    private bool wwwWarning = false;
    [NonSerialized]
    public int startFromLevel = 0;

    private WWW www;
    private string internetAdress = "http://google.com";
    /// <summary>
    /// Result of googleConnection: true when the request finished without an error.
    /// </summary>
    [NonSerialized]
    public bool internetConnection = false;

    //--     --//
    private int tloDepth;
    private int mainMenuDepth;
    private int optionsDepth = -5;
    private int hudDepth;
    private int fadeInOutDepth = 10;

    /// <summary>
    /// Extra width and height given to full-screen overlays so they cover the screen with a margin.
    /// </summary>
    private int screenOffset = 200;
    /// <summary>
    /// Distance by which panels, skulls, the logo and the loading label are shifted away at build
    /// time; the show and hide coroutines move by the same amount in opposite directions, so
    /// positions return to their start.
    /// </summary>
    private int animOffset = 500;

    /// <summary>
    /// Uniform widget scale, computed once in Start; the builders read it, so they must run after
    /// it is set.
    /// </summary>
    private float GlobalScale = 1.0f;

    private string appStoreRateMyURL;
    /// <summary>
    /// Store links opened by the rate button.
    /// </summary>
    private string googlePlayRateMyURL = "market://details?id=com.example.EscapeFromHellFree";
    private string samsungStoreRateMyURL = "samsungapps://ProductDetail/com.example.EscapeFromHellFree";
    private string slideMeStoreRateMyURL = "sam://details?id=com.example.EscapeFromHellFree";
    private string amazonRateMyURL = "amzn://apps/android?s=com.example.EscapeFromHell";

    //--- --//
    string[] diff_lvl = {"easy.png","normal.png","hard.png"};

    /// <summary>
    /// Keeps this GUI and the UI root alive through Application.LoadLevel(2), so the same widgets
    /// serve the menu and the game scene.
    /// </summary>
    void Awake ()
    {
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(uiObj);
    }

    /// <summary>
    /// Turns ads off for the session: hides the banner, clears both ad flags so later show paths
    /// skip the ad widgets, and hides and disables the remove-ads controls.
    /// </summary>
    public void RemoveADS()
    {
        OnlineServices.Instance.HideBanner();
        showADS = false;
        InAppPurchase = false;
        interstitialSkullR.hidden = true;
        interstitialSkullL.hidden = true;
        removeAds.hidden = true;
        removeAdvertisements.hidden = true;
        removeAdvertisements.disabled = true;
        removeAds.hidden = true;
        Debug.Log("ADS REMOVED");
    }

    /// <summary>
    /// Caches GameManager and FXs from the object tagged GameManager. It must run before code that
    /// uses gManager or fxScr without a check, such as angelsShow, pauseIn, restartTimeOffset, the
    /// tap handler and pitch ramps with enemySpeed; Update skips the score sync until it has run.
    /// </summary>
    public void getManager()
    {
        manager = GameObject.FindWithTag("GameManager");
        gManager = manager.GetComponent<GameManager>();
        fxScr = manager.GetComponent<FXs>();
    }

    /// <summary>
    /// Builds the level-0 help overlay: two panels, each Screen.width/2.3 (about 43%) wide and two
    /// thirds of the height, anchored to the bottom corners, each holding a tap hint.
    /// </summary>
    void helpInfo()
    {
        float helpWidth = Screen.width/2.3f;
        float helpHeight = Screen.height/1.5f;

        helpBckgLeft = imagesSpritesSheet.addSprite("tlo.png", 0, 0, 30);
        helpBckgLeft.centerize();
        helpBckgLeft.setSize((int)helpWidth, (int)helpHeight);
        helpBckgLeft.positionFromBottomLeft(0.03f,0.05f);
        helpBckgLeft.alphaTo(0.01f,0.0f,Easing.Linear.easeOut);

        helpBckgRight = imagesSpritesSheet.addSprite("tlo.png", 0, 0, 30);
        helpBckgRight.centerize();
        helpBckgRight.setSize((int)helpWidth, (int)helpHeight);
        helpBckgRight.positionFromBottomRight(0.03f,0.05f);
        helpBckgRight.alphaTo(0.01f,0.0f,Easing.Linear.easeOut);

        helpLeft = imagesSpritesSheet.addSprite("tapLeft.png", 0, 0, 30);
        helpLeft.centerize();
        helpLeft.parentUIObject = helpBckgLeft;
        helpLeft.positionFromBottom(0.1f);
        helpLeft.alphaTo(0.01f,0.0f,Easing.Linear.easeOut);
        // The hints follow GlobalScale at 0.7 of it, while the panels keep the pixel size given to
        // setSize.
        helpLeft.localScale = new Vector3(0.7f*GlobalScale, 0.7f*GlobalScale,1f);

        helpRight = imagesSpritesSheet.addSprite("tapRight.png", 0, 0, 30);
        helpRight.centerize();
        helpRight.parentUIObject = helpBckgRight;
        helpRight.positionFromBottom(0.1f);
        helpRight.alphaTo(0.01f,0.0f,Easing.Linear.easeOut);
        helpRight.localScale = new Vector3(0.7f*GlobalScale, 0.7f*GlobalScale,1f);

        // Hidden and at alpha 0 until helpInfoIn fades them up.
        helpRight.hidden = true;
        helpLeft.hidden = true;
        helpBckgLeft.hidden = true;
        helpBckgRight.hidden = true;
    }

    /// <summary>
    /// Shows the help overlay, fades it to 0.7 over half a second, holds three seconds, then starts
    /// the fade out.
    /// </summary>
    IEnumerator helpInfoIn()
    {
        helpBckgLeft.hidden = false;
        helpBckgRight.hidden = false;
        helpRight.hidden = false;
        helpLeft.hidden = false;

        UIAnimation ani = helpBckgLeft.alphaTo(0.5f,0.7f,Easing.Linear.easeOut);
        ani.autoreverse = false;
        UIAnimation ani2 = helpBckgRight.alphaTo(0.5f,0.7f,Easing.Linear.easeOut);
        ani2.autoreverse = false;
        UIAnimation ani3 = helpRight.alphaTo(0.5f,0.7f,Easing.Linear.easeOut);
        ani3.autoreverse = false;
        UIAnimation ani4 = helpLeft.alphaTo(0.5f,0.7f,Easing.Linear.easeOut);
        ani4.autoreverse = false;

        // A scaled wait: if Time.timeScale drops to 0 during these three seconds, the fade-out
        // waits with it.
        yield return new WaitForSeconds(3f);
        StartCoroutine(helpInfoOut());
        yield return null;
    }

    /// <summary>
    /// Fades the four help sprites to 0 over half a second and hides them when the right panel's
    /// fade ends.
    /// </summary>
    IEnumerator helpInfoOut()
    {
        UIAnimation ani = helpBckgLeft.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);
        ani.autoreverse = false;
        ani = helpBckgRight.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);
        ani.autoreverse = false;
        UIAnimation ani3 = helpRight.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);
        ani3.autoreverse = false;
        UIAnimation ani4 = helpLeft.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);
        ani4.autoreverse = false;

        // ani was reassigned to the right background's fade, so the hiding follows that animation.
        ani.onComplete = () =>
        {
            helpRight.hidden = true;
            helpLeft.hidden = true;
            helpBckgLeft.hidden = true;
            helpBckgRight.hidden = true;
        };
        yield return null;
    }

    /// <summary>
    /// Computes GlobalScale, creates the banner when ads are on, builds the widgets, starts the GUI
    /// loop and writes default preferences; GlobalScale has to be set before
    /// InitializationGuiElements because the builders read it.
    /// </summary>
    void Start ()
    {
        //DETECT DEVICE SCREEN
        float ratioWidth;

        // Screen.width and Screen.height are ints, so the quotient is truncated before it becomes
        // a float: 1920x1080 gives 1, 2560x1080 gives 2.
        if(Screen.width>Screen.height)
        {
            ratioWidth = Screen.width/Screen.height;
        }
        else
        {
            ratioWidth = Screen.height/Screen.width;
        }

        // The longer screen side is divided by that ratio and by the UI's maximum size for the
        // current HD or SD mode.
        if(Screen.width>Screen.height)
        {
            if (UI.isHD)
            {
                GlobalScale = (Screen.width/ratioWidth)/UI.instance.maxWidthOrHeightForHD;
            }
            else
            {
                GlobalScale = (Screen.width/ratioWidth)/UI.instance.maxWidthOrHeightForSD;
            }
        }
        else
        {
            if (UI.isHD)
            {
                GlobalScale = (Screen.height/ratioWidth)/UI.instance.maxWidthOrHeightForHD;
            }
            else
            {
                GlobalScale = (Screen.height/ratioWidth)/UI.instance.maxWidthOrHeightForSD;
            }
        }

        // Rounds to one decimal with Mathf.Round, which rounds halves to even: 1.26 becomes 1.3,
        // 1.25 becomes 1.2.
        GlobalScale = Mathf.Round(GlobalScale*10f)/10f;

        // The banner is created here once; pauseIn and mainMenuIn later show it and the in-game
        // paths hide it.
        if(showADS)
        {
            OnlineServices.Instance.CreateBanner();
        }

        InitializationGuiElements();

        // The loop starts after the builders, so the widgets exist on its first pass, and it picks
        // up the guiAction request raised at the end of InitializationGuiElements.
        StartCoroutine(PetlaGUIs());

        // Missing keys default to 1, meaning on. These writes come after the widgets are built but
        // within the same call, before a touch can read the keys.
        if (!PlayerPrefs.HasKey("soundOnOff"))    //SOUND
        {
            PlayerPrefs.SetInt("soundOnOff",1);
        }

        if (!PlayerPrefs.HasKey("musicOnOff"))
        {
            PlayerPrefs.SetInt("musicOnOff",1);
        }

        if (!PlayerPrefs.HasKey("OnlineHighScores"))
        {
            PlayerPrefs.SetInt("OnlineHighScores",1);
        }
    }
    /// <summary>
    /// Sets the disabled flag of fifteen buttons across the menu, choice, pause, game-over, HUD and
    /// control widgets to the given value.
    /// </summary>
    void ButtonsDisabledEnabled(bool disabled)
    {
        if(disabled)
        {
            playButton.disabled = true;
            optionsButton.disabled = true;
            diffLevel.disabled = true;
            rateMeButton.disabled = true;
            highScores.disabled = true;
            newGameButton.disabled = true;
            continueButton.disabled = true;
            pauseResume.disabled = true;
            pauseMainMenu.disabled = true;
            overRestart.disabled = true;
            overMainMenu.disabled = true;
            pause.disabled = true;
            tapToContinue.disabled = true;
            Left.disabled = true;
            Right.disabled = true;
        }
        else
        {
            playButton.disabled = false;
            optionsButton.disabled = false;
            diffLevel.disabled = false;
            rateMeButton.disabled = false;
            highScores.disabled = false;
            newGameButton.disabled = false;
            continueButton.disabled = false;
            pauseResume.disabled = false;
            pauseMainMenu.disabled = false;
            overRestart.disabled = false;
            overMainMenu.disabled = false;
            pause.disabled = false;
            tapToContinue.disabled = false;
            Left.disabled = false;
            Right.disabled = false;
        }
    }

    /// <summary>
    /// Builds the panels hidden or transparent, then requests the main menu through guiType and
    /// guiAction.
    /// </summary>
    void InitializationGuiElements() //Initialization Gui elements 
    {
        splashScreen();
        blackFadeInOff();
        HUD();
        Options();
        // mainMenu starts mainMenuIn directly; that coroutine touches mmTlo, built by Images
        // further down, only after a 0.2 s wait, so this order holds.
        mainMenu();
        Pause();
        controlls();
        levels();
        GameOver();
        yesOrNo();
        LoadingInfo();
        TapToContinued();
        continuedOrNotContinued();
        MyAds();
        Angels();
        Devils();
        helpInfo();
        Images();
        UnpauseCounterInit();
        guiType = gui.mainMenu;
        guiAction = true;
    }
    /// <summary>
    /// Creates the countdown text at 0.3 from the top, hidden until Counter runs.
    /// </summary>
    void UnpauseCounterInit()
    {
        unpauseCounterTxt = new UIText(TextKit,"arcade","arcade.png");
        unpauseCounter = unpauseCounterTxt.addTextInstance("1-2-3-go !!!",0,0,1.1f,-5,Color.white,UITextAlignMode.Left,UITextVerticalAlignMode.Top);
        unpauseCounter.positionFromTop(0.3f);
        unpauseCounter.hidden = true;
    }
    /// <summary>
    /// Shows a 3-2-1-GO countdown. With parm 0 it also ramps music and enemy pitch up from their
    /// current value and sets Time.timeScale to 1 when the count ends; other parm values only show
    /// the count.
    /// </summary>
    IEnumerator Counter(int parm)
    {
        int number = 3;
        unpauseCounter.hidden = false;

        float fontSize;

        // SD screens get a larger text scale, 1.4 against 1.0 for HD.
        if (UI.isHD)
        {
            fontSize = 1.0f;
            
        }
        else
        {
            fontSize = 1.4f;
        }

        if(parm == 0)
        {
            StartCoroutine(pitchIn(0.5f,true));
        }

        // Trace: the first pass shows 3, the second 2, the third 1; after the third wait number
        // reaches 0, GO !!! shows for one more wait, then the text hides.
        for (int i = 0; i < 3; i++) 
        {

            unpauseCounter.textScale = fontSize;
            unpauseCounter.text = number.ToString();

            // These waits use scaled time; while timeScale stays at the 0.015 set by pauseOut and
            // gameOverOut, 0.01 s lasts about 0.67 s of real time, so the four waits take roughly
            // 2.7 s.
            yield return new WaitForSeconds(0.01f);
            number--;

            if(number == 0)
            {
                unpauseCounter.text = "GO !!!";
                yield return new WaitForSeconds(0.01f);
                unpauseCounter.hidden = true;
            }
        }

        // Normal time comes back only after the count, so play resumes at full speed right after
        // GO.
        if(parm == 0)
        {
            Time.timeScale = 1;
        }

        yield return null;
    }

    /// <summary>
    /// Builds the ad overlay, all hidden: two skulls, a close button and a remove-ads bar at alpha
    /// 0.
    /// </summary>
    void MyAds()
    {
        //SKULL_LEFT-RIGHT
        interstitialSkullL = escapesSheet.addSprite("skull.png", 0, 0, 8/*depth*/);
        interstitialSkullL.centerize();
        interstitialSkullL.positionFromTopLeft(0.45f,0.12f);
        interstitialSkullL.hidden = true;
        interstitialSkullL.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        interstitialSkullR = escapesSheet.addSprite("skull.png", 0, 0, 8/*depth*/);
        interstitialSkullR.centerize();
        interstitialSkullR.positionFromTopRight(0.45f,0.38f);
        interstitialSkullR.hidden = true;
        interstitialSkullR.localScale = new Vector3(-1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        interstitialButton = UIButton.create (escapesSheet, "xButton.png","xButton.png", 0,0,7);
        interstitialButton.centerize();
        interstitialButton.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        interstitialButton.positionFromTopRight(0.3f,0.1f);
        interstitialButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        interstitialButton.onTouchDown += onTouchDownInsideButtons;
        // Closing the overlay brings back the tap-to-continue screen.
        interstitialButton.onTouchUpInside += (UIButton a) =>
        {
            StartCoroutine(MyAdsOut());
            Debug.Log("hideADS");
        };
        interstitialButton.hidden = true;

        //REMOVE ADS bar
        removeAds = UIButton.create (escapesSheet, "tloCzarne.png","tloCzarne.png", 0,0,7);
        removeAds.centerize();
        removeAds.positionFromTop(0.55f);
        removeAds.highlightedTouchOffsets = new UIEdgeOffsets(30);
        removeAds.onTouchDown += onTouchDownInsideButtons;
        removeAds.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        // Removing ads also closes the overlay.
        removeAds.onTouchUpInside += (UIButton a) =>
        {
            RemoveADS();
            StartCoroutine(MyAdsOut());
        };
        removeAds.hidden = true;
        removeAds.alphaTo (0.001f,0f,Easing.Linear.easeOut);
    }
    /// <summary>
    /// Reveals the ad overlay and, when the remove-ads bar finishes fading in, decides what stays
    /// visible and stops time half a second later. The InAppPurchase test runs after the showADS
    /// one, so when InAppPurchase is false its else branch sets the final state: widgets hidden and
    /// the tap screen enabled.
    /// </summary>
    IEnumerator MyAdsIn()
    {
        if(InAppPurchase)
        {
            removeAds.hidden = false;
            interstitialSkullR.hidden = false;
            interstitialSkullL.hidden = false;
        }

        UIAnimation ani2 = removeAds.alphaTo(0.3f,1,Easing.Linear.easeIn);
        ani2.autoreverse = false;
        UIAnimation ani3 = removeAds.alphaTo(0.3f,1,Easing.Linear.easeIn);
        ani3.autoreverse = false;
        ani2.onComplete = () =>
        {
            
            removeAds.disabled = false;

            if(showADS)
            {
                tapToContinue.disabled = true;
                interstitialSkullR.hidden = false;
                interstitialSkullL.hidden = false;
                removeAds.hidden = false;
                interstitialButton.hidden = false;
                StartCoroutine(timeScaleOffset());
            }
            if(InAppPurchase)
            {
                tapToContinue.disabled = true;
                removeAds.hidden = false;
                interstitialSkullR.hidden = false;
                interstitialSkullL.hidden = false;
                interstitialButton.hidden = false;
                StartCoroutine(timeScaleOffset());
            }
            else
            {
                removeAds.hidden = true;
                interstitialButton.hidden = true;
                interstitialSkullR.hidden = true;
                interstitialSkullL.hidden = true;
                tapToContinue.disabled = false;
                StartCoroutine(timeScaleOffset());
            }
        };
        yield return null;
    }
    /// <summary>
    /// Stops the game half a second of scaled time after it is called; the tap-to-continue handler
    /// sets timeScale back to 1.
    /// </summary>
    IEnumerator timeScaleOffset()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0.0f;
        yield return null;
    }
    /// <summary>
    /// Hides the ad widgets and re-enables the tap-to-continue screen and its text.
    /// </summary>
    IEnumerator MyAdsOut()
    {
        tapToContinueTxT.hidden = false;
        interstitialSkullR.hidden = true;
        interstitialSkullL.hidden = true;
        interstitialButton.hidden = true;
        removeAds.hidden = true;
        removeAds.disabled = false;
        tapToContinue.disabled = false;
        yield return null;
    }

    /// <summary>
    /// Plays a click when the soundOnOff pref is 1: parm 0 the general button clip, parm 1 the
    /// difficulty clip; other values play nothing.
    /// </summary>
    void SoundButtons(int parm)
    {
        if(PlayerPrefs.GetInt("soundOnOff")==1)
        {
            if(parm == 0)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(buttons);
            }
            if(parm == 1)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(diffLvlButtons);
            }

            UnityEngine.Debug.Log("playButtonSound: "+PlayerPrefs.GetInt("soundOnOff"));
        }
    }
    /// <summary>
    /// Builds the two devil sprites hidden and transparent, each moved ±100 in x and -50 in y from
    /// its anchor by a near-instant tween, ready for devilsShow.
    /// </summary>
    void Devils()
    {
        devilsR2 = escapesSheet.addSprite("devil.png",0,0,-3);
        devilsR2.centerize();

        devilsR2.localScale = new Vector3(1.38f*GlobalScale, 1.38f*GlobalScale,1f);

        devilsR2.positionFromBottomRight (0.33f,-0.15f);

        devilsL2 = escapesSheet.addSprite("devil.png",0,0,-3);
        devilsL2.centerize();
        // The left copy is turned -110 degrees about z relative to the right one; skullLeft and
        // the left angels get the same tween.
        devilsL2.eulerAnglesTo(0.001f,new Vector3(0,0,-110f),Easing.Linear.easeIn);

        devilsL2.localScale = new Vector3(1.38f*GlobalScale, 1.38f*GlobalScale,1f);

        devilsL2.positionFromBottomLeft (0.43f, -0.15f);

        devilsR2.positionTo(0.001f,new Vector3(devilsR2.position.x+100f,devilsR2.position.y-50f,devilsR2.position.z),Easing.Bounce.easeOut);
        devilsR2.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        devilsL2.positionTo(0.001f,new Vector3(devilsL2.position.x-100f,devilsL2.position.y-50f,devilsL2.position.z),Easing.Bounce.easeOut);
        devilsL2.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        devilsR2.hidden = true;
        devilsL2.hidden = true;
    }
    /// <summary>
    /// Public entry point that starts devilsShow.
    /// </summary>
    public void devils()
    {
        StartCoroutine(devilsShow());
    }
    /// <summary>
    /// Slides the left devil in, the right one 0.2 s later, holds 1.5 s, slides both back and fades
    /// them. Targets come from the current position and each move is undone by an opposite one, so
    /// a full run ends where it began; calling again before isDevils clears would shift later
    /// targets.
    /// </summary>
    public IEnumerator devilsShow()
    {
        devilsR2.hidden = false;
        devilsL2.hidden = false;
        isDevils = true;

        UIAnimation ani4 = devilsL2.positionTo(1.5f,new Vector3(devilsL2.position.x+100f,devilsL2.position.y-50f,devilsL2.position.z),Easing.Quintic.easeOut);
        ani4.autoreverse = false;
        UIAnimation ani = devilsL2.alphaTo(0.3f,1.0f,Easing.Linear.easeIn);
        ani.autoreverse = false;

        yield return new WaitForSeconds(0.2f);

        UIAnimation ani2 = devilsR2.positionTo(1.5f,new Vector3(devilsR2.position.x-100f,devilsR2.position.y-50f,devilsR2.position.z),Easing.Quintic.easeOut);
        ani2.autoreverse = false;
        UIAnimation ani3 = devilsR2.alphaTo(0.3f,1.0f,Easing.Linear.easeIn);
        ani3.autoreverse = false;

        yield return new WaitForSeconds(1.5f);

         // The reverse moves, +100/+50 for the right devil and -100/+50 for the left, return each
         // to its parked spot.
         ani2 = devilsR2.positionTo(0.8f,new Vector3(devilsR2.position.x+100f,devilsR2.position.y+50f,devilsR2.position.z),Easing.Quintic.easeIn);
        ani2.autoreverse = false;
         ani4 = devilsL2.positionTo(0.8f,new Vector3(devilsL2.position.x-100f,devilsL2.position.y+50f,devilsL2.position.z),Easing.Quintic.easeIn);
        ani4.autoreverse = false;

        yield return new WaitForSeconds(0.5f);

        ani3 = devilsR2.alphaTo(0.5f,0.0f,Easing.Linear.easeIn);
        ani3.autoreverse = false;
        ani = devilsL2.alphaTo(0.5f,0.0f,Easing.Linear.easeIn);
        ani.autoreverse = false;

        // Hiding waits for the left devil's 0.8 s slide-out.
        ani4.onComplete = () =>
        {
            devilsR2.hidden = true;
            devilsL2.hidden = true;
           isDevils = false;
        };
        yield return null;
    }



    /// <summary>
    /// Builds four angel sprites hidden and transparent: an inner pair moved 150 sideways and a
    /// larger outer pair moved 400 sideways, all -50 in y.
    /// </summary>
    void Angels()
    {
        angelR2 = escapesSheet.addSprite("angel.png",0,0,-3);
        angelR2.centerize();

        angelR2.localScale = new Vector3(1.15f*GlobalScale, 1.15f*GlobalScale,1f);

        angelR2.positionFromBottomRight (0.53f,-0.07f);

        angelR1 = escapesSheet.addSprite("angel.png",0,0,-3);
        angelR1.centerize();

        angelR1.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        angelR1.positionFromBottomRight (0.3f,-0.06f);

        angelR1.positionTo(0.001f,new Vector3(angelR1.position.x+150f,angelR1.position.y-50f,angelR1.position.z),Easing.Bounce.easeOut);

        angelR2.positionTo(0.001f,new Vector3(angelR2.position.x+400f,angelR2.position.y-50f,angelR2.position.z),Easing.Bounce.easeOut);
        angelR2.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        angelR1.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        angelL2 = escapesSheet.addSprite("angel.png",0,0,-3);
        angelL2.centerize();
        angelL2.eulerAnglesTo(0.001f,new Vector3(0,0,-110f),Easing.Linear.easeIn);

        angelL2.localScale = new Vector3(1.15f*GlobalScale, 1.15f*GlobalScale,1f);

        angelL2.positionFromBottomLeft (0.53f,-0.06f);


        angelL1 = escapesSheet.addSprite("angel.png",0,0,-3);
        angelL1.centerize();
        angelL1.eulerAnglesTo(0.001f,new Vector3(0,0,-110f),Easing.Linear.easeIn);

        angelL1.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        
        angelL1.positionFromBottomLeft (0.3f,-0.06f);


        angelL1.positionTo(0.001f,new Vector3(angelL1.position.x-150,angelL1.position.y-50f,angelL1.position.z),Easing.Bounce.easeOut);
        angelL2.positionTo(0.001f,new Vector3(angelL2.position.x-400,angelL2.position.y-50f,angelL2.position.z),Easing.Bounce.easeOut);
        angelL1.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);
        angelL2.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        angelR2.hidden = true;
        angelR1.hidden = true;
        angelL1.hidden = true;
        angelL2.hidden = true;
    }
    /// <summary>
    /// Public entry point for angelsShow.
    /// </summary>
    public void angels()
    {
        StartCoroutine(angelsShow());
    }
    /// <summary>
    /// Shakes the camera, plays the particle effect, flies the four angels in, then after 0.25 s
    /// and a further 0.1 s sends them back with the inverse moves while fading them; needs gManager
    /// and fxScr from getManager.
    /// </summary>
    public IEnumerator angelsShow()
    {
        gManager.CameraShake();
        fxScr.angelParticleEffect();
        angelR2.hidden = false;
        angelR1.hidden = false;
        angelL1.hidden = false;
        angelL2.hidden = false;
        isAngels = true;

        UIAnimation ani = angelR1.positionTo(0.2f,new Vector3(angelR1.position.x-150f,angelR1.position.y-50f,angelR1.position.z),Easing.Quintic.easeOut);
        ani.autoreverse = false;
        UIAnimation ani5 = angelR1.alphaTo(0.3f,0.9f,Easing.Quintic.easeOut);
        ani5.autoreverse = false;

        UIAnimation ani2 = angelR2.positionTo(0.3f,new Vector3(angelR2.position.x-400f,angelR2.position.y-50f,angelR2.position.z),Easing.Quintic.easeOut);
        ani2.autoreverse = false;
        UIAnimation ani6 = angelR2.alphaTo(0.3f,0.9f,Easing.Quintic.easeOut);
        ani6.autoreverse = false;

        UIAnimation ani3 = angelL1.positionTo(0.2f,new Vector3(angelL1.position.x+150f,angelL1.position.y-50f,angelL1.position.z),Easing.Quintic.easeOut);
        ani3.autoreverse = false;
        UIAnimation ani7 = angelL1.alphaTo(0.3f,0.9f,Easing.Quintic.easeOut);
        ani7.autoreverse = false;

        UIAnimation ani4 = angelL2.positionTo(0.3f,new Vector3(angelL2.position.x+400f,angelL2.position.y-50f,angelL2.position.z),Easing.Quintic.easeOut);
        ani4.autoreverse = false;
        UIAnimation ani8 = angelL2.alphaTo(0.3f,0.9f,Easing.Quintic.easeOut);
        ani8.autoreverse = false;

        // The exit moves mirror the entry moves, for example -400/-50 then +400/+50 for the outer
        // right angel, so the sprites end at their parked positions.
        yield return new WaitForSeconds(0.25f);

         ani2 = angelR2.positionTo(0.5f,new Vector3(angelR2.position.x+400f,angelR2.position.y+50f,angelR2.position.z),Easing.Quintic.easeIn);
        ani2.autoreverse = false;
         ani5 = angelR1.alphaTo(0.5f,0.0f,Easing.Quintic.easeIn);
        ani5.autoreverse = false;
         ani4 = angelL2.positionTo(0.4f,new Vector3(angelL2.position.x-400f,angelL2.position.y+50f,angelL2.position.z),Easing.Quintic.easeIn);
        ani4.autoreverse = false;
         ani6 = angelR2.alphaTo(0.4f,0.0f,Easing.Quintic.easeIn);
        ani6.autoreverse = false;

        yield return new WaitForSeconds(0.1f);

        ani = angelR1.positionTo(0.5f,new Vector3(angelR1.position.x+150f,angelR1.position.y+50f,angelR1.position.z),Easing.Quintic.easeIn);
        ani.autoreverse = false;
        ani7 = angelL1.alphaTo(0.5f,0.0f,Easing.Quintic.easeIn);
        ani7.autoreverse = false;
         ani3 = angelL1.positionTo(0.3f,new Vector3(angelL1.position.x-150f,angelL1.position.y+50f,angelL1.position.z),Easing.Quintic.easeIn);
        ani3.autoreverse = false;
         ani8 = angelL2.alphaTo(0.3f,0.0f,Easing.Quintic.easeIn);
        ani8.autoreverse = false;
        

        // Hiding and clearing isAngels wait for the inner left angel's half-second fade, one of
        // the last animations to end.
        ani7.onComplete = () =>
        {
            angelR2.hidden = true;
            angelR1.hidden = true;
            angelL1.hidden = true;
            angelL2.hidden = true;
            isAngels = false;
        };
        yield return null;
    }

    /// <summary>
    /// Main GUI loop, one pass per frame for the life of this component. It first dispatches a
    /// pending guiAction request for guiType, then checks escape for the current screen. Each
    /// escape branch sets escAction so the same press is not handled twice; a later callback or
    /// wait clears it.
    /// </summary>
    public IEnumerator PetlaGUIs ()
    {
        while(true)
        {
            if(guiAction)
            {
                switch(guiType)
                {
                    // Starts the splash and scene load; loadGame also reaches this coroutine
                    // directly.
                    case gui.levelLoad:
                        StartCoroutine(loadLevelScreenIn());
                    break;

                    case gui.mainMenu:
                        StartCoroutine (mainMenuIn ());
                    break;

                    // Options open in two steps: mainMenuOut hides the menu and, seeing guiType is
                    // options, starts optionsIn.
                    case gui.options:
                        StartCoroutine(mainMenuOut());
                    break;

                    // Entering play: the music clip starts when the musicOnOff pref is 1 and the
                    // banner is hidden.
                    case gui.isInGame:
                        gameObject.GetComponent<AudioSource>().clip = music;

                        if (PlayerPrefs.GetInt("musicOnOff") == 1)
                        {
                            gameObject.GetComponent<AudioSource>().Play();
                        }
                        else
                        {
                            gameObject.GetComponent<AudioSource>().Stop();
                        }

                        if(showADS)
                        {
                            OnlineServices.Instance.HideBanner();
                        }
                    break;
                    
                    // A full black flash; pauseIn sets guiType to pause without raising guiAction,
                    // so this case runs only when both are set together.
                    case gui.pause:
                        StartCoroutine (blackFadeIn());
                    break;

                    case gui.gOver:
                        StartCoroutine (gameOverIn());
                    break;
                }
                // Cleared after dispatch so a request runs its case once.
                guiAction = false;
            }

            
            // Menu and options checks use Input.GetKey, which is true on every frame the key is
            // held, so escAction must stay set until the opened dialog is ready; yesOrNoIn clears
            // it after half a second.
            if(Input.GetKey("escape") && guiType == gui.mainMenu && !escAction && !yesOrNoAction)
            {
                escAction = true;
                StartCoroutine(yesOrNoIn(1));
                playButton.disabled = true;
                optionsButton.disabled = true;
                diffLevelStates.disabled = true;
                diffLevel.disabled = true;
                rateMeButton.disabled = true;
                highScores.disabled = true;
                removeAdvertisements.disabled = true;
                Debug.Log("exit1");
            }

            if(Input.GetKey("escape") && guiType == gui.options && !escAction)
            {
                escAction = true;
                StartCoroutine(optionsOut());
                
            }

            if(Input.GetKey("escape") && guiType == gui.newGameConfirm && !escAction && !yesOrNoAction)
            {
                escAction = true;
                StartCoroutine(continuedOrNotOut(0.5f,0f));
            }

            // Escape while the new-game question is up acts like No: yesOrNoOut(6) restores the
            // Continue/New Game panel.
            if(Input.GetKey("escape") && guiType == gui.newGameConfirm && !escAction && yesOrNoAction)
            {
                yesOrNoAction = true;
                escAction = true;
                StartCoroutine(yesOrNoOut(6));
            }

            // Escape while the exit question is up acts like No on the main menu.
            if(Input.GetKey("escape") && guiType == gui.mainMenu && !escAction && yesOrNoAction)
            {
                escAction = true;
                StartCoroutine(yesOrNoOut(5));
                Debug.Log("exitYN");
            }

            // In-game checks use GetKeyUp, which fires once per release. Pausing ramps pitch down
            // while the panel drops in.
            if(Input.GetKeyUp("escape") && guiType == gui.isInGame && !escAction && !yesOrNoAction)
            {
                escAction = true;
                StartCoroutine(pitchOut(0.5f,true));
                StartCoroutine(pauseIn());
                
            }

            // Resuming lifts the panel and runs the countdown that ramps pitch back up.
            if(Input.GetKeyUp("escape") && guiType == gui.pause && !escAction && !yesOrNoAction)
            {
                escAction = true;
                StartCoroutine(pauseOut());
                StartCoroutine(Counter(0));
            }

            if(Input.GetKeyUp("escape") && guiType == gui.pause && !escAction && yesOrNoAction)
            {
                escAction = true;
                StartCoroutine(yesOrNoOut(4));
            }

            // Escape on game over behaves like the continue button: music restarts if enabled, the
            // panel leaves, and gManager.Restart runs a second later.
            if(Input.GetKeyUp("escape") && guiType == gui.gOver && !escAction && !yesOrNoAction)
            {
                escAction = true;
                if (PlayerPrefs.GetInt("musicOnOff") == 1)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
                StartCoroutine(gameOverOut());
                isPaused = false;
                StartCoroutine(restartTimeOffset());
             }

            // Escape while the game-over exit question is up returns to the game-over panel.
            if(Input.GetKeyUp("escape") && guiType == gui.gOver && !escAction && yesOrNoAction)
            {
                escAction = true;
                StartCoroutine(yesOrNoOut(3));
             }

            // One pass per frame; yield return null does not depend on Time.timeScale, so the loop
            // keeps running while time is stopped.
            yield return null;
        }
    }

    /// <summary>
    /// Rewrites the HUD texts from gManager and live (called from Update) and reapplies GlobalScale
    /// to them.
    /// </summary>
    public void modifyScoresCash()
    {
        // Six-digit zero padding: 1234 shows as 001234; scores above 999999 print all their
        // digits.
        scores.text = gManager.score.ToString("000000");
        lives.text = " "+live.ToString();

        playerScores = gManager.score;

        scores.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        lives.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

    }

    /// <summary>
    /// Builds the loading label near the bottom right, then moves it animOffset to the left;
    /// LoadingInfoAnim slides it in and back.
    /// </summary>
    void LoadingInfo()
    {
        Loading = escapesSheet.addSprite("loading.png",0,0,-5);
        Loading.centerize();
        Loading.positionCenter();
        Loading.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        Loading.positionFromBottomRight(0.2f,0.05f);
        Loading.positionTo(0.001f,new Vector3(Loading.position.x-animOffset,Loading.position.y,Loading.position.z),Easing.Linear.easeInOut);
        Loading.hidden = true;
    }

    /// <summary>
    /// Builds the loading splash: a background just larger than the screen at depth 12 and two
    /// images at depth 11, all hidden, with the images at alpha 0 for loadLevelScreenIn to fade up.
    /// </summary>
    void splashScreen()
    {
        splashTlo = imagesSpritesSheet.addSprite("tloMm.png", 0, 0, 12);
        splashTlo.centerize();
        // Ten points wider and taller than the screen so its edges stay covered.
        splashTlo.setSize(Screen.width + 10, Screen.height + 10);
        splashTlo.positionCenter();

        splashImg = imagesSpritesSheet.addSprite("helpScreen.png", 0, 0, 11);
        splashImg.centerize();
        splashImg.positionCenter();
        splashImg.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        howToplay = imagesSpritesSheet.addSprite("lasciateTxt.png", 0, 0, 11);
        howToplay.centerize();
        howToplay.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        howToplay.positionFromTop(0.15f);

        howToplay.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        splashImg.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        splashImg.hidden = true;
        howToplay.hidden = true;
        splashTlo.hidden = true;
    }

    /// <summary>
    /// Builds the shared yes/no dialog for quitting, leaving to the menu and confirming a new game.
    /// Its title sprites (exitFromGame, exitMM, newEscape) are shown one at a time by the caller,
    /// and the yes and no handlers read guiType to decide what to do.
    /// </summary>
    void yesOrNo()
    {
        yesOrNoTlo = escapesSheet.addSprite("tlo.png",0,0,-7);

        if(UI.isHD)
        {
            // The band is twice as tall on HD, 300 against 150.
            yesOrNoTlo.setSize(Screen.width + 10, 300f);
        }
        else
        {
            yesOrNoTlo.setSize(Screen.width + 10, 150f);
        }
        
        yesOrNoTlo.centerize();
        yesOrNoTlo.positionCenter();
        // Only the height follows GlobalScale, so the band keeps spanning the full width.
        yesOrNoTlo.localScale = new Vector3(1f, 1f*GlobalScale,-7f);

        yesOrNoTlo2 = escapesSheet.addSprite("tloCzarne.png", 0, 0, -3);
        // A full-screen dark layer that yesOrNoIn(1) fades in to dim the main menu behind the exit
        // question.
        yesOrNoTlo2.setSize(Screen.width + 10, Screen.height + screenOffset);
        yesOrNoTlo2.centerize();
        yesOrNoTlo2.positionCenter();

        //NULL
        yesOrNoNull = escapesSheet.addSprite("bialy.png",0,0,-7);
        yesOrNoNull.centerize();
        yesOrNoNull.setSize(Screen.width, (int)yesOrNoTlo.height);
        yesOrNoNull.positionCenter();
        yesOrNoNull.hidden = true;
        //

        exitFromGame = escapesSheet.addSprite("exitGame.png",0,0,-7);
        exitFromGame.centerize();
        exitFromGame.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale,1f);
        exitFromGame.parentUIObject = yesOrNoNull;
        // A negative offset from the top places the title above the container's top edge.
        exitFromGame.positionFromTop(-.3f);

        exitMM = escapesSheet.addSprite("exitToMm.png", 0, 0, -8);
        exitMM.centerize();
        exitMM.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale,1f);
        exitMM.parentUIObject = yesOrNoNull;
        exitMM.positionFromTop(-.29f);
        
        newEscape = escapesSheet.addSprite("tloCzarne.png", 0, 0, -7);
        newEscape.centerize();
        newEscape.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale,1f);
        newEscape.parentUIObject = yesOrNoNull;
        newEscape.positionFromTop(-.33f);

        hDoots = escapesSheet.addSprite("hDoots.png", 0, 0, -7);
        hDoots.centerize();
        hDoots.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale,1f);
        hDoots.parentUIObject = yesOrNoNull;
        hDoots.positionFromTop(0.3f);

        yes = UIButton.create(escapesSheet, "yes.png", "yes.png", 0,0,-8);
        yes.centerize();
        yes.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale,1f);
        yes.parentUIObject = yesOrNoNull;
        yes.positionFromTopLeft(0.35f,0.22f);
        yes.highlightedTouchOffsets = new UIEdgeOffsets(30);
        yes.onTouchDown += onTouchDownInsideButtons;

        // Yes: from the main menu it signs out and quits, from pause or game over it reloads scene
        // 1 and drops this GUI, and from the new-game question it closes the dialog and starts the
        // game through yesOrNoOut(7).
        yes.onTouchUpInside += (UIButton a) =>
        {
            if(guiType == gui.mainMenu)
            {
                OnlineServices.Instance.SignOutExitGame();
                Application.Quit();
            }
            // Time.timeScale is reset to 1 because a paused game left it at 0; this GUI and the UI
            // root are destroyed because DontDestroyOnLoad kept them.
            if(guiType == gui.pause)
            {
                gameover = true;
                gameover = false;
                Breed.Instance().RemoveAll();
                Application.LoadLevel(1);
                Time.timeScale = 1.0f;
                DestroyImmediate(gameObject);
                DestroyImmediate(uiObj);
            }
            if(guiType == gui.gOver)
            {
                gameover = true;
                gameover = false;
                Breed.Instance().RemoveAll();
                Application.LoadLevel(1);
                Time.timeScale = 1.0f;
                DestroyImmediate(gameObject);
                DestroyImmediate(uiObj);
            }
            if(guiType == gui.newGameConfirm)
            {
                StartCoroutine(yesOrNoOut(7));
            }
        };

        no = UIButton.create (escapesSheet, "no.png","no.png", 0,0,-8);
        no.centerize();
        no.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale,1f);
        no.parentUIObject = yesOrNoNull;
        no.positionFromTopRight(0.35f,0.28f);
        no.highlightedTouchOffsets = new UIEdgeOffsets(30);
        no.onTouchDown += onTouchDownInsideButtons;
        // No: returns to the panel the dialog replaced, chosen by guiType, then clicks.
        no.onTouchUpInside += (UIButton a) =>
        {
            if(guiType == gui.gOver)
            {
                StartCoroutine(yesOrNoOut(3)); 
            }

            if(guiType == gui.pause)
            {
                StartCoroutine(yesOrNoOut(4));
            }
     
            if(guiType == gui.mainMenu)
            {
                StartCoroutine(yesOrNoOut(5));
            }

            if(guiType == gui.newGameConfirm)
            {
                StartCoroutine(yesOrNoOut(6));
            }
            SoundButtons(0);
        };

        hDoots.hidden = true;
        exitMM.hidden = true;
        exitFromGame.hidden = true;
        newEscape.hidden = true;
        yesOrNoTlo.hidden = true;
        yes.hidden = true;
        no.hidden = true;
        yesOrNoTlo2.hidden = true;
        yesOrNoTlo2.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);
    }

    /// <summary>
    /// Builds the level-up banner: a wide band with the circle name, a small band with the roman
    /// numeral, and two skulls moved animOffset beyond each side, all hidden and transparent.
    /// </summary>
    public void levels()
    {

        float fontSize;
        
        // Text scale is 0.5 on HD and 0.7 on SD.
        if(UI.isHD)
        {
            fontSize = 0.5f;
            
        }
        else
        {
            fontSize = 0.7f;
        }

        //sprites
        LevelUpTlo2 = escapesSheet.addSprite("tlo.png",0,0,1);
        LevelUpTlo2.hidden = true;
        
        // Band sizes are halved on SD, 550x75 against 1100x200.
        if(UI.isHD)
        {
            LevelUpTlo2.setSize(1100.0f,200.0f);
        }
        else
        {
            LevelUpTlo2.setSize(550.0f,75.0f);
        }
        
        LevelUpTlo2.centerize();

        //Texts
        string txtLevel = "Avaricious\nand\nProdigal";
        // The name text is a child of the wide band and centred in it.
        actualLevel = new UIText(TextKit,"arcade","arcade.png");
        aLevel = actualLevel.addTextInstance(txtLevel,0,0,fontSize,0,levelUpColor,UITextAlignMode.Center,UITextVerticalAlignMode.Middle);
        aLevel.hidden = true;

        aLevel.parentUIObject = LevelUpTlo2;
        aLevel.positionCenter();

        //sprites
        LevelUpTlo = escapesSheet.addSprite("tlo.png",0,0,1);
        LevelUpTlo.hidden = true;
        
        if(UI.isHD)
        {
            LevelUpTlo.setSize(200.0f,110.0f);
        }
        else
        {
            LevelUpTlo.setSize(100.0f,50.0f);
        }
        
        LevelUpTlo.positionCenter();

        //Texts
        actualNumber = new UIText(TextKit,"arcade","arcade.png");
        aLevelNumber = actualNumber.addTextInstance("IIV",0,0,fontSize,0,levelUpColor,UITextAlignMode.Center,UITextVerticalAlignMode.Middle);
        aLevelNumber.hidden = true;

        aLevelNumber.parentUIObject = LevelUpTlo;
        aLevelNumber.positionFromTop(0.3f);

        //Positions
        LevelUpTlo.positionFromTop(0.15f);
        LevelUpTlo.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        
        //lvl skull
        lvlSkullR = escapesSheet.addSprite("skull.png",0,0,1);
        lvlSkullR.positionFromTopRight(0.15f,0.0f);
        lvlSkullR.hidden = true;
        lvlSkullR.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        lvlSkullL = escapesSheet.addSprite("skullL.png",0,0,1);
        lvlSkullL.positionFromTopLeft(0.15f,0.0f);
        lvlSkullL.hidden = true;
        lvlSkullL.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        LevelUpTlo2.positionFromTop(0.2f);
        LevelUpTlo2.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        //Events
        LevelUpTlo2.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);
        aLevel.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        LevelUpTlo.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);
        aLevelNumber.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        // The skulls start animOffset outside the screen edges; levelUp slides them in and back.
        lvlSkullR.positionTo(0.001f,new Vector3(lvlSkullR.position.x+animOffset,lvlSkullR.position.y,lvlSkullR.position.z),Easing.Linear.easeOut);
        lvlSkullL.positionTo(0.001f,new Vector3(lvlSkullL.position.x-animOffset,lvlSkullL.position.y,lvlSkullL.position.z),Easing.Linear.easeOut);
    }
    /// <summary>
    /// Maps a level number 1 to 10 to the circle name passed on for levelUp's log line; other
    /// numbers leave it empty. levelUp picks the shown texts itself from level.
    /// </summary>
    public void levelplus (int level)
    {
        string levelTxt = string.Empty;

        if(level == 1)
            levelTxt = "Limbo";
        if(level == 2)
            levelTxt = "Lustful";
        if(level == 3)
            levelTxt = "Gluttonous";
        if(level == 4)
            levelTxt = "Avaricious & Prodigal";
        if(level == 5)
            levelTxt = "Wrathful & Sullen";
        if(level == 6)
            levelTxt = "Heretical";
        if(level == 7)
            levelTxt = "Violent";
        if(level == 8)
            levelTxt = "Fraudulent";
        if(level == 9)
            levelTxt = "Treacherous";
        if(level == 10)
            levelTxt = "HellCenter";

        Debug.Log("levelplus "+level);
        StartCoroutine(levelUp(level,levelTxt));
    }

    /// <summary>
    /// Syncs the HUD from gManager and measures unscaled frame time for the pitch ramps.
    /// </summary>
    void Update ()
    {
        // Unity's bool conversion is false while gManager is unset or destroyed, so the HUD sync
        // waits for getManager.
        if(gManager)
        {
            score = gManager.score;
            live = gManager.lives;
            modifyScoresCash();  
        }
        
        // deltaRealtime example: samples at 10.50 and 10.52 s give 0.02 s, whatever Time.timeScale
        // is.
        timeNow = Time.realtimeSinceStartup;
        deltaRealtime = timeNow - prevTime;
        prevTime = timeNow;
    }

    /// <summary>
    /// Builds two invisible touch zones, each half the screen wide and 70% of its height, anchored
    /// to the bottom corners. Touching one sets its flag and disables the other zone for 0.01 s.
    /// </summary>
    void controlls()
    { 
        
        Left = UIButton.create (escapesSheet, "tloCzarne.png","tloCzarne.png", 0,0);
        Left.setSize(Screen.width*0.5f, Screen.height*0.7f);
      
        Left.positionFromBottomLeft (0, 0);
        Left.highlightedTouchOffsets = new UIEdgeOffsets(30);
        
        // Pressing also starts leftControll, which briefly disables the right zone.
        Left.onTouchDown += (UIButton a) =>
        {
            left = true;
            StartCoroutine(leftControll());
        };
        
        Left.onTouchUpInside += (UIButton a) =>
        {
            left = false;
        };
        Left.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);
        Left.hidden = true;

        Right = UIButton.create (escapesSheet, "tloCzarne.png","tloCzarne.png", 0,0);
        Right.setSize(Screen.width*0.5f, Screen.height*0.7f);

        Right.positionFromBottomRight (0, 0);
        Right.highlightedTouchOffsets = new UIEdgeOffsets(30);
     
        Right.onTouchDown += (UIButton a) =>
        {
            right = true;
            StartCoroutine(rightControll());
        };
        
        Right.onTouchUpInside += (UIButton a) =>
        {
            right = false;
        };
        Right.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);
        Right.hidden = true;
    }

    /// <summary>
    /// Builds the full-screen black layer at fadeInOutDepth used by FadeIn, FadeOut and
    /// blackFadeIn.
    /// </summary>
    void blackFadeInOff()
    {
        blackTlo = escapesSheet.addSprite("tloCzarne.png", 0, 0, fadeInOutDepth);
        blackTlo.centerize();
        blackTlo.setSize(Screen.width + screenOffset, Screen.height + screenOffset);
        blackTlo.positionCenter();
        blackTlo.hidden = true;
    }

    /// <summary>
    /// Builds the main-menu background at alpha 0; mmTloAnim(1) fades it in, and mmTloAnim(0) fades
    /// it out and destroys it.
    /// </summary>
    void Images()
    {
        mmTlo = imagesSpritesSheet.addSprite("tloMm.png", 0, 0, 30);
        mmTlo.centerize();
        mmTlo.setSize(Screen.width + 8, Screen.height + 8);
        mmTlo.positionCenter();
        mmTlo.alphaTo(0.01f,0.0f,Easing.Linear.easeOut);
        mmTlo.hidden = true;
    }
    /// <summary>
    /// Builds the main menu: side skulls and logo moved off their spots, buttons and dot rows as
    /// children of the hidden buttonsNull container, all hidden, transparent and disabled. It ends
    /// by starting mainMenuIn.
    /// </summary>
    void mainMenu()
    {
        buttonsNull = escapesSheet.addSprite("bialy.png", 0, 0, mainMenuDepth);
        buttonsNull.hidden = true;

        // The container's size sets the scale of the children's fractional positions; HD is twice
        // SD.
        if(UI.isHD)
        {
            buttonsNull.setSize(384.0f,500.0f);
        }
        else
        {
            buttonsNull.setSize(192.0f,250.0f);
        }
        
        buttonsNull.centerize();

        skullRight = escapesSheet.addSprite("skull.png",0,0,mainMenuDepth);
        skullRight.centerize();

        skullRight.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        skullRight.positionFromTopRight (0.03f,-0.05f);
    
        // The right skull starts animOffset further right; mainMenuIn slides it back.
        skullRight.positionTo(0.001f,new Vector3(skullRight.position.x+animOffset,skullRight.position.y,skullRight.position.z),Easing.Bounce.easeOut);

        skullLeft = escapesSheet.addSprite("skull.png",0,0,mainMenuDepth);
        skullLeft.centerize();
        skullLeft.eulerAnglesTo(0.001f,new Vector3(0,0,-110f),Easing.Linear.easeIn);

        skullLeft.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        skullLeft.positionFromTopLeft (0.03f,-0.05f);

        skullLeft.positionTo(0.001f,new Vector3(skullLeft.position.x-animOffset,skullLeft.position.y,skullLeft.position.z),Easing.Bounce.easeOut);
     
        //Logo
        escapeLogo = escapesSheet.addSprite("escapeLogo.png", 0, 0, mainMenuDepth);
        escapeLogo.centerize();

        escapeLogo.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        escapeLogo.positionFromTop(0.04f);

        anAdrenaline = escapesSheet.addSprite("anAdrenalineHorror.png",0,0,mainMenuDepth);
        anAdrenaline.centerize();

        anAdrenaline.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        anAdrenaline.positionFromTop(0.175f);

        // Shifts the children by 7.5% of the container's height along y.
        float offsetYposition = -0.075f;

        playButton = UIButton.create(escapesSheet, "play.png", "play.png", 0, 0, mainMenuDepth);
        playButton.centerize();
        playButton.parentUIObject = buttonsNull;
        playButton.positionFromTop(-0.33f+offsetYposition);
        playButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        playButton.onTouchDown += onTouchDownInsideButtons;
        playButton.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);
        // Play opens the Continue/New Game choice and locks the menu until it closes.
        playButton.onTouchUpInside += (UIButton a) =>
        {
            StartCoroutine(continuedOrNotIn(0.5f,1.0f));
            playButton.disabled = true;
            optionsButton.disabled = true;
            diffLevel.disabled = true;
            rateMeButton.disabled = true;
            highScores.disabled = true;
            SoundButtons(0);
        };

        //dots1
        buttonsDots1 = escapesSheet.addSprite("mmDots.png", 0, 0, mainMenuDepth);
        buttonsDots1.centerize();
        buttonsDots1.parentUIObject = buttonsNull;
        buttonsDots1.positionFromTop(0.653f+offsetYposition);
        buttonsDots1.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);

        //dots2
        buttonsDots2 = escapesSheet.addSprite("mmDots.png", 0, 0, mainMenuDepth);
        buttonsDots2.centerize();
        buttonsDots2.parentUIObject = buttonsNull;
        buttonsDots2.positionFromTop(0.969f+offsetYposition);
        buttonsDots2.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);

        //dots3
        buttonsDots3 = escapesSheet.addSprite("mmDots.png", 0, 0, mainMenuDepth);
        buttonsDots3.centerize();
        buttonsDots3.parentUIObject = buttonsNull;
        buttonsDots3.positionFromTop(1.297f+offsetYposition);
        buttonsDots3.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);


        optionsButton = UIButton.create(escapesSheet, "options.png", "options.png", 0, 0, mainMenuDepth);
        optionsButton.centerize();
        optionsButton.parentUIObject = buttonsNull;
        optionsButton.positionFromTop(1.075f+offsetYposition);
        optionsButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        optionsButton.onTouchDown += onTouchDownInsideButtons;
        optionsButton.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);
        // Goes through PetlaGUIs: the options case, then mainMenuOut, then optionsIn.
        optionsButton.onTouchUpInside += (UIButton a) =>
        {
            guiType = gui.options;
            guiAction = true;
            SoundButtons(0);
        };

        highScores = UIButton.create(escapesSheet, "highscores.png", "highscores.png", 0, 0, mainMenuDepth);
        highScores.centerize();
        highScores.parentUIObject = buttonsNull;
        highScores.highlightedTouchOffsets = new UIEdgeOffsets(30);
        highScores.onTouchDown += onTouchDownInsideButtons;
        highScores.positionFromTop(0.751f+offsetYposition);

        // Opens the leaderboard for the saved difficulty when signed in; otherwise the touch only
        // clicks.
        highScores.onTouchUpInside += (UIButton a) =>
        {
            if (OnlineServices.Instance.isAuthenticated())
            {
                OnlineServices.Instance.ShowLeaderboardUI(PlayerPrefs.GetInt("diffLvl"));
            }
            SoundButtons(0);
        };
        highScores.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);


        // Created hidden and disabled; mainMenuIn enables it once the skulls finish sliding in.
        diffLevel = UIStateButton.create(escapesSheet, "diffLevel.png", "diffLevel.png", 0,0,1);
        diffLevel.centerize();
        diffLevel.parentUIObject = buttonsNull;

        diffLevel.positionFromTop(0.15f+offsetYposition);
        diffLevel.highlightedTouchOffsets = new UIEdgeOffsets(30);
        diffLevel.hidden = true;
        diffLevel.disabled = true;
        diffLevel.onTouchDown += onTouchDownInsideButtons;
        // Cycles the stored difficulty 0→1→2→0 and saves it at once. It also picks the
        // leaderboard used when posting scores.
        diffLevel.onTouchUpInside += (UIButton a) =>
        {
            if(diffLevelStates.state == 2)     // reset
            {
                diffLevelStates.state = 0;
            }
            else
            {
                diffLevelStates.state++;
            }

            PlayerPrefs.SetInt("diffLvl",diffLevelStates.state);
            PlayerPrefs.Save();
            SoundButtons(1);

        };

        diffLevel.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);

        //STAN
        diffLevelStates = UIStateButton.create(escapesSheet, diff_lvl, diff_lvl, 0,0,mainMenuDepth);
        // Shows the difficulty image; its state is set by diffLevel's handler and by mainMenuIn,
        // not by touches of its own.
        diffLevelStates.centerize();
        diffLevelStates.parentUIObject = buttonsNull;

        diffLevelStates.positionFromTop(0.33f+offsetYposition);
        diffLevelStates.highlightedTouchOffsets = new UIEdgeOffsets(30);
        diffLevelStates.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);

        rateMeButton = UIButton.create(escapesSheet, "rateMe.png", "rateMe.png", 0, 0, mainMenuDepth);
        rateMeButton.centerize();
        rateMeButton.parentUIObject = buttonsNull;
        rateMeButton.positionFromTop(1.41f+offsetYposition);
        rateMeButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        rateMeButton.onTouchDown += onTouchDownInsideButtons;
        // Each later store flag overrides the earlier ones.
        rateMeButton.onTouchUpInside += (UIButton a) =>
        {
            string url = string.Empty;
            if(forSlideMe)
                url = slideMeStoreRateMyURL;
            if(forGooglePlay)
                url = googlePlayRateMyURL;
            if(forSamsungStore)
                url = samsungStoreRateMyURL;
            if(forAmazon)
                url = amazonRateMyURL;            

            Application.OpenURL(url);
            SoundButtons(0);
        };
        rateMeButton.alphaTo(0.01f,0.0f, Easing.Linear.easeIn);

        removeAdvertisements = UIButton.create(escapesSheet, "tloCzarne.png", "tloCzarne.png", 0, 0, mainMenuDepth);
        removeAdvertisements.centerize();
        removeAdvertisements.parentUIObject = buttonsNull;
        removeAdvertisements.positionFromTopLeft(-0.9f+offsetYposition,-1);
        removeAdvertisements.highlightedTouchOffsets = new UIEdgeOffsets(30);
        removeAdvertisements.onTouchDown += onTouchDownInsideButtons;
        removeAdvertisements.onTouchUpInside += (UIButton a) =>
        {

        };
        removeAdvertisements.hidden = true;
        removeAdvertisements.disabled = true;
        removeAdvertisements.alphaTo(0.001f,0f,Easing.Linear.easeOut);
        
        //--------- 
        buttonsNull.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);
        // The container's scale and position are set last so the children follow it.
        buttonsNull.positionFromTop(0.5f);

        buttonsDots1.hidden = true;
        buttonsDots2.hidden = true;
        buttonsDots3.hidden = true;
        skullRight.hidden = true;
        skullLeft.hidden = true;
        diffLevelStates.hidden = true;
        playButton.hidden = true;
        optionsButton.hidden = true;
        diffLevelStates.hidden = true;
        diffLevel.hidden = true;
        rateMeButton.hidden = true;
        highScores.hidden = true;
        escapeLogo.hidden = true;
        anAdrenaline.hidden = true;
        playButton.disabled = true;
        optionsButton.disabled = true;
        diffLevel.disabled = true;
        rateMeButton.disabled = true;
        highScores.disabled = true;

        anAdrenaline.alphaTo(0.01f,0.0f,Easing.Linear.easeIn);

        // The logo starts animOffset up the y axis; mainMenuIn moves it back with a bounce.
        escapeLogo.positionTo(0.001f,new Vector3(escapeLogo.position.x,escapeLogo.position.y+animOffset,escapeLogo.position.z),Easing.Bounce.easeOut);
        
        // Starting mainMenuIn here means it also runs from this builder, not only through
        // PetlaGUIs.
        StartCoroutine(mainMenuIn());
    }

    /// <summary>
    /// Blocks the difficulty button for 0.15 s of scaled time.
    /// </summary>
    public IEnumerator deffButtonEnabled()
    {
        diffLevel.disabled = true;
        yield return new WaitForSeconds(0.15f);
        diffLevel.disabled = false;
    }

    /// <summary>
    /// Builds the Continue/New Game panel: a full-screen dark layer, a band, and the choice widgets
    /// under the hidden continuedNull container, all hidden, transparent and disabled.
    /// </summary>
    void continuedOrNotContinued()
    {
        //sprites
        choiceTlo2 = escapesSheet.addSprite("tloCzarne.png", 0, 0, optionsDepth);
        choiceTlo2.centerize();
        choiceTlo2.setSize(Screen.width + screenOffset, Screen.height + screenOffset);
        choiceTlo2.positionCenter();

        continuedTlo = escapesSheet.addSprite("tlo.png",0,0,optionsDepth);
        continuedTlo.centerize();

        if(UI.isHD)
        {
            continuedTlo.setSize(Screen.width + 10, 500.0f);
        }
        else
        {
             continuedTlo.setSize(Screen.width + 10, 250.0f);
        }
        
        continuedTlo.positionCenter();

        continuedNull = escapesSheet.addSprite("bialy.png", 0, 0, optionsDepth);
        continuedNull.hidden = true;
        continuedNull.positionCenter();
        continuedNull.setSize(Screen.width, (int)continuedTlo.height);


        // Only the band's height follows GlobalScale so it stays full width.
        continuedTlo.localScale = new Vector3(1f, 1f*GlobalScale, 1f);
        //CHOICE TIME
        choiceTime = escapesSheet.addSprite("tloCzarne.png", 0, 0, optionsDepth);
        choiceTime.centerize();
        choiceTime.parentUIObject = continuedNull;
        choiceTime.positionFromTop(-0.18f);

        continueButton = UIButton.create(escapesSheet, "tloCzarne.png", "tloCzarne.png", 0, 0, optionsDepth);
        continueButton.centerize();
        continueButton.parentUIObject = continuedNull;
        continueButton.positionFromTop(0.13f);
        continueButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        continueButton.onTouchDown += onTouchDownInsideButtons;
        // Continue stores the actualLevel pref (0 if never saved) in startFromLevel and closes the
        // panel with escAction false, which makes continuedOrNotOut start loadGame.
        continueButton.onTouchUpInside += (UIButton a) =>
        {
                startFromLevel = PlayerPrefs.GetInt("actualLevel");
                StartCoroutine(continuedOrNotOut(0.5f,0f));
                playButton.disabled = true;
                optionsButton.disabled = true;
                diffLevelStates.disabled = true;
                diffLevel.disabled = true;
                rateMeButton.disabled = true;   
                highScores.disabled = true;
                SoundButtons(0);
        };

        choiceDoots = escapesSheet.addSprite("dots.png", 0, 0, optionsDepth);
        choiceDoots.centerize();
        choiceDoots.parentUIObject = continuedNull;
        choiceDoots.positionFromTop(0.5f);

        newGameButton = UIButton.create(escapesSheet, "newGame.png", "newGame.png", 0, 0, optionsDepth);
        newGameButton.centerize();
        newGameButton.parentUIObject = continuedNull;
        newGameButton.positionFromBottom(0.13f);
        newGameButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        newGameButton.onTouchDown += onTouchDownInsideButtons;
        // New Game asks for confirmation first with yesOrNoIn(3); Yes leads to yesOrNoOut(7) and
        // the game loads with startFromLevel unchanged.
        newGameButton.onTouchUpInside += (UIButton a) =>
        {
            StartCoroutine(yesOrNoIn(3));
            playButton.disabled = true;
            optionsButton.disabled = true;
            diffLevelStates.disabled = true;
            diffLevel.disabled = true;
            rateMeButton.disabled = true;
            highScores.disabled = true;
            SoundButtons(0);
        };

        continuedNull.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        //Events

        continuedTlo.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        continueButton.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        newGameButton.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        choiceTime.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        continueButton.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        choiceDoots.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        newGameButton.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        choiceTlo2.alphaTo (0.01f,0.0f,Easing.Linear.easeOut);

        choiceTime.hidden = true;
        continueButton.hidden = true;
        choiceDoots.hidden = true;
        newGameButton.hidden = true;
        choiceTlo2.hidden = true;
        continuedTlo.hidden = true;

        continueButton.hidden = true;
        newGameButton.hidden = true;

        continueButton.disabled = true;
        newGameButton.disabled = true;
    }

    /// <summary>
    /// Builds the HUD: pause button at the top right, score and lives under the hidden hudNull
    /// container at the top left, all hidden until hudIn.
    /// </summary>
    void HUD()
    {
        hudNull = escapesSheet.addSprite("bialy.png", 0, 0, 5);
        hudNull.centerize();

        if(UI.isHD)
        {
            hudNull.setSize(400.0f,200.0f);
        }
        else
        {
            hudNull.setSize(200.0f,100.0f);
        }

        hudNull.positionFromTopLeft(0.0f, 0.0f);
        hudNull.hidden = true;

        pause = UIButton.create (escapesSheet, "pauseButton.png","pauseButton.png", 0,0);
        pause.centerize();
        // A pixel offset from the top-right corner rather than a fraction, so the button keeps the
        // same margin at any screen size.
        pause.pixelsFromTopRight (5,10);
        pause.highlightedTouchOffsets = new UIEdgeOffsets(30);
        pause.onTouchDown += onTouchDownInsideButtons;
        // Switches on isPaused: pausing ramps pitch down and drops the panel, resuming starts the
        // countdown and lifts the panel.
        pause.onTouchUpInside += (UIButton a) =>
        {
            if(!isPaused)
            {
                StartCoroutine(pitchOut(0.5f,true));
                StartCoroutine(pauseIn());
            }
            else
            {
                StartCoroutine(Counter(0));
               StartCoroutine(pauseOut());
            }
        };
        pause.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        hudScores = escapesSheet.addSprite("hudScores.png", 0, 0, 5);
        hudScores.centerize();
        hudScores.parentUIObject = hudNull;
        hudScores.positionFromTopLeft (0.0f, 0.01f);

        // Score text is larger on SD (1.4) than HD (1.1); both branches use the same position.
        scoresTxt = new UIText(TextKit, "arcade", "arcade.png");

        if(UI.isHD)
        {
            scores = scoresTxt.addTextInstance(string.Format("{0:000000}", score), 0, 0,1.1f, -5, Color.white, UITextAlignMode.Left, UITextVerticalAlignMode.Top);
        }
        else
        {
            scores = scoresTxt.addTextInstance(string.Format("{0:000000}", score), 0, 0,1.4f, -5, Color.white, UITextAlignMode.Left, UITextVerticalAlignMode.Top);
        }
        
        scores.parentUIObject = hudNull;

        if(UI.isHD)
        {
             scores.positionFromTopLeft(0.27f, 0.4f);
        }
        else
        {
            scores.positionFromTopLeft(0.27f, 0.4f);
        }

        hudLives = escapesSheet.addSprite("hudLives.png", 0, 0, 5);
        hudLives.centerize();
        hudLives.parentUIObject = hudNull;
        hudLives.positionFromTopLeft (0.75f, 0.09f);

        Lives = new UIText(TextKit, "arcade", "arcade.png");

        if(UI.isHD)
        {
            lives = Lives.addTextInstance(" "+live, 0,0,1.1f, 4, fontColor, UITextAlignMode.Left, UITextVerticalAlignMode.Top);
        }
        else
        {
            lives = Lives.addTextInstance(" "+live, 0,0,1.4f, 4, fontColor, UITextAlignMode.Left, UITextVerticalAlignMode.Top);
        }

        lives.parentUIObject = hudNull;

        if(UI.isHD)
        {
             lives.positionFromTopLeft (0.88f, 0.21f);
        }
        else
        {

            lives.positionFromTopLeft (0.88f, 0.22f);
        }

        hudNull.localScale = new Vector3(1.0f*GlobalScale, 1.0f*GlobalScale,1f);

        pause.hidden = true;
        scores.hidden = true;
        lives.hidden = true;
        hudScores.hidden = true;
        hudLives.hidden = true;
    }

    /// <summary>
    /// Builds the pause panel: band and hidden pauseNull container at depth 10 with title, resume,
    /// dots and main-menu button, then moves both animOffset along y for pauseIn to bring back.
    /// </summary>
    void Pause()
    {
        pauseTlo = escapesSheet.addSprite ("tlo.png", 0, 0, 10);
        pauseTlo.centerize();

        if(UI.isHD)
        {
            pauseTlo.setSize(Screen.width + 10, 450.0f);
        }
        else
        {
            pauseTlo.setSize(Screen.width + 10, 225.0f);
        }
        
        pauseTlo.positionCenter();

        //NULL
        pauseNull = escapesSheet.addSprite("bialy.png",0,0,10);
        pauseNull.centerize();
        pauseNull.setSize(Screen.width+10, (int)pauseTlo.height);
        pauseNull.positionCenter();
        pauseNull.hidden = true;
        //

        pauseLabel = escapesSheet.addSprite("pause.png", 0, 0, 10);
        pauseLabel.centerize();
        pauseLabel.parentUIObject = pauseNull;
        pauseLabel.positionFromTop(-0.22f);

        pauseResume = UIButton.create(escapesSheet, "pauseResume.png", "pauseResume.png", 0, 0);
        pauseResume.centerize();
        pauseResume.parentUIObject = pauseNull;
        // Resume: lifts the panel and runs the countdown, as the HUD button's resume path does.
        pauseResume.onTouchUpInside += (UIButton a) =>
        {
            StartCoroutine(pauseOut());
            StartCoroutine(Counter(0));
        };
        pauseResume.positionFromTop(0.23f);

        pauseDots = escapesSheet.addSprite("dots.png", 0, 0, 10);
        pauseDots.centerize();
        pauseDots.parentUIObject = pauseNull;
        pauseDots.positionFromTop(0.5f);

        pauseMainMenu = UIButton.create(escapesSheet, "pauseMainMenu.png", "pauseMainMenu.png", 0, 0);
        pauseMainMenu.centerize();
        pauseMainMenu.parentUIObject = pauseNull;
        // Main Menu swaps the pause panel for the yes/no dialog directly, showing exitMM, and sets
        // yesOrNoAction so escape and No come back here through yesOrNoOut(4).
        pauseMainMenu.onTouchUpInside += (UIButton a) =>
        {
            pause.disabled = true;
            yesOrNoTlo.hidden = false;
            hDoots.hidden = false;
            yes.hidden = false;
            no.hidden = false;
            exitMM.hidden = false;
            pauseResume.disabled = true;
            pauseMainMenu.disabled = true;
            pauseDots.hidden = true;
            pauseTlo.hidden = true;
            pauseResume.hidden = true;
            pauseMainMenu.hidden = true;
            pauseLabel.hidden = true;
            yesOrNoAction = true;
            SoundButtons(0);
        };

        pauseMainMenu.positionFromTop(0.65f);

        pauseNull.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);
        pauseTlo.localScale = new Vector3(1f, 1f*GlobalScale, 1f);

        pauseDots.hidden = true;
        pauseTlo.hidden = true;
        pauseResume.hidden = true;
        pauseMainMenu.hidden = true;
        pauseLabel.hidden = true;

        pauseTlo.positionTo(0.01f,new Vector3(pauseTlo.position.x,pauseTlo.position.y+animOffset,pauseTlo.position.z),Easing.Bounce.easeIn);
        pauseNull.positionTo(0.01f,new Vector3(pauseNull.position.x,pauseNull.position.y+animOffset,pauseNull.position.z),Easing.Bounce.easeIn);
    }

    /// <summary>
    /// Builds the game-over panel like the pause panel, at depth 0, moved animOffset along y for
    /// gameOverIn to bring in.
    /// </summary>
    void GameOver()
    {
        overTlo = escapesSheet.addSprite ("tlo.png", 0, 0, 0);
        overTlo.centerize();

        if(UI.isHD)
        {
            overTlo.setSize (Screen.width + 10, 450.0f);
        }
        else
        {
            overTlo.setSize (Screen.width + 10, 225.0f);
        }

        overTlo.positionCenter();


        //NULL
        overNull = escapesSheet.addSprite("bialy.png",0,0,0);
        overNull.centerize();
        overNull.setSize(Screen.width + 10, (int)overTlo.height);
        overNull.positionCenter();
        overNull.hidden = true;
        //

        gameOver = escapesSheet.addSprite("gameOver.png", 0, 0, 0);
        gameOver.centerize();
        gameOver.parentUIObject = overNull;
        gameOver.positionFromTop(-0.22f);

        overRestart = UIButton.create(escapesSheet, "continued.png", "continued.png", 0, 0, 0);
        overRestart.centerize();
        overRestart.parentUIObject = overNull;
        // Continue after game over: music restarts if enabled, the panel leaves, and
        // gManager.Restart runs one scaled second later.
        overRestart.onTouchUpInside += (UIButton a) =>
        {
            if (PlayerPrefs.GetInt("musicOnOff") == 1)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            
            StartCoroutine(gameOverOut());
            isPaused = false;
            StartCoroutine(restartTimeOffset());
            SoundButtons(0);
        };
        overRestart.positionFromTop(0.23f);

        overDots = escapesSheet.addSprite("dots.png", 0, 0, 0);
        overDots.centerize();
        overDots.parentUIObject = overNull;
        overDots.positionFromTop(0.5f);

        overMainMenu = UIButton.create(escapesSheet, "pauseMainMenu.png", "pauseMainMenu.png", 0, 0, 0);
        overMainMenu.centerize();
        overMainMenu.parentUIObject = overNull;
        // Replaces the panel with the exit question and clears escAction so escape works in the
        // dialog at once.
        overMainMenu.onTouchUpInside += (UIButton a) =>
        {
            exitMM.hidden = false;
            hDoots.hidden = false;
            yesOrNoTlo.hidden = false;
            yes.hidden = false;
            no.hidden = false;
            overRestart.disabled = true;
            overMainMenu.disabled = true;
            overDots.hidden = true;
            overTlo.hidden = true;
            gameOver.hidden = true;
            overRestart.hidden = true;
            overMainMenu.hidden = true;
            yesOrNoAction = true;
            escAction = false;
            SoundButtons(0);
        };

        overMainMenu.positionFromTop(0.65f);

        overTlo.localScale = new Vector3(1f, 1f*GlobalScale, 1f);
        overNull.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        overDots.hidden = true;
        overTlo.hidden = true;
        gameOver.hidden = true;
        overRestart.hidden = true;
        overMainMenu.hidden = true;

        overRestart.disabled = true;
        overMainMenu.disabled = true;

        overTlo.positionTo(0.01f,new Vector3(overTlo.position.x,overTlo.position.y+animOffset,overTlo.position.z),Easing.Linear.easeIn);
        overNull.positionTo(0.01f,new Vector3(overNull.position.x,overNull.position.y+animOffset,overNull.position.z),Easing.Linear.easeIn);
    }
    /// <summary>
    /// Waits one scaled second before asking the manager to restart.
    /// </summary>
    IEnumerator restartTimeOffset()
    {
        yield return new WaitForSeconds(1f);
        gManager.Restart();
        yield return null;
    }
    /// <summary>
    /// Public entry that requests the game-over screen through PetlaGUIs.
    /// </summary>
    public void gOver()
    {
        guiType = gui.gOver;
        guiAction = true;
    }

    /// <summary>
    /// Builds the options panel with sound, music and online-scores toggles and an OK button under
    /// the hidden optionsNull container, hidden and moved animOffset along y. The toggles' starting
    /// selection here comes from the fields; optionsIn resets it from PlayerPrefs whenever the
    /// panel opens.
    /// </summary>
    void Options()
    {
        optionsTlo = escapesSheet.addSprite("tlo.png",0,0,optionsDepth);

        if(UI.isHD)
        {
            optionsTlo.setSize(Screen.width + 10, 700.0f);
        }
        else
        {
             optionsTlo.setSize(Screen.width + 10, 350.0f);
        }
        
        optionsTlo.centerize();
        optionsTlo.localScale = new Vector3(1f, 1f*GlobalScale, 1f);

        //NULL
        optionsNull = escapesSheet.addSprite("bialy.png",0,0,optionsDepth);
        optionsNull.centerize();
        optionsNull.setSize((int)optionsTlo.width, (int)optionsTlo.height);
        optionsNull.hidden = true;
        
        //

    optionsLabel = escapesSheet.addSprite("options2.png", 0, 0, optionsDepth);
        optionsLabel.centerize();
        optionsLabel.parentUIObject = optionsNull;
        optionsLabel.positionFromTopLeft(-0.15f, 0.07f);
        optionsLabel.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        soundLabel = escapesSheet.addSprite("sound.png", 0, 0, optionsDepth);
        soundLabel.centerize();
        soundLabel.parentUIObject = optionsNull;
        soundLabel.positionFromTopLeft(0.18f, 0.03f);
        soundLabel.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        soundOnOff = UIToggleButton.create(escapesSheet, "on.png", "off.png", "on.png", 0, 0, optionsDepth);
         soundOnOff.parentUIObject = optionsNull;
        soundOnOff.positionFromTopLeft(0.18f,0.71f);
        soundOnOff.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);
       
        soundOnOff.highlightedTouchOffsets = new UIEdgeOffsets(30);
        // For the sound and music toggles a selected state means off: optionsOut saves 0 for
        // selected and 1 otherwise.
        soundOnOff.onToggle += (UIToggleButton sender, bool newValue) =>
        {
            soundDisabled = newValue;
        };
        if(soundDisabled)
        {
            soundOnOff.selected = true;
        }
        else
        {
            soundOnOff.selected = false;
        }

        //MUSIC ON/OFF
     
        musicLabel = escapesSheet.addSprite("music.png",0,0,optionsDepth);
        musicLabel.centerize();
        musicLabel.parentUIObject = optionsNull;
        musicLabel.positionFromTopLeft(0.36f, 0.03f);
        musicLabel.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        musicOnOff = UIToggleButton.create(escapesSheet, "on.png", "off.png", "on.png", 0, 0, optionsDepth);
        musicOnOff.parentUIObject = optionsNull;
        musicOnOff.positionFromTopLeft(0.36f,0.71f);
        musicOnOff.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        musicOnOff.highlightedTouchOffsets = new UIEdgeOffsets(30);

        musicOnOff.onToggle += (UIToggleButton sender, bool newValue) =>
        {
            musicDisabled = newValue;
        };

        if(musicDisabled)
        {
            musicOnOff.selected = true;
        }
        else
        {
            musicOnOff.selected = false;
        }

        //HIGH SCORES ONLINE ON/OFF

        highScoresLabel = escapesSheet.addSprite("onlineOnOff.png",0,0,optionsDepth);
        highScoresLabel.centerize();
        highScoresLabel.parentUIObject = optionsNull;
        highScoresLabel.positionFromTopLeft(0.55f, 0.03f);
        highScoresLabel.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        onlineHiScoreOnOff = UIToggleButton.create(escapesSheet, "on.png", "off.png", "on.png", 0, 0, optionsDepth);
        onlineHiScoreOnOff.parentUIObject = optionsNull;
        onlineHiScoreOnOff.positionFromTopLeft(0.55f,0.71f);
        onlineHiScoreOnOff.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        onlineHiScoreOnOff.highlightedTouchOffsets = new UIEdgeOffsets(30);
        onlineHiScoreOnOff.onToggle += (UIToggleButton sender, bool newValue) =>
        {
            onlineHiScoresDisabled = !newValue;
        };

        if(onlineHiScoresDisabled)
        {
            onlineHiScoreOnOff.selected = false;
        }
        else
        {
            onlineHiScoreOnOff.selected = true;
        }

        inGameSaveOptions = UIButton.create(escapesSheet, "ok.png", "ok.png", 0, 0, optionsDepth);
        inGameSaveOptions.centerize();
        inGameSaveOptions.parentUIObject = optionsNull;
        inGameSaveOptions.positionFromBottom(-0.1f);
        inGameSaveOptions.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);

        inGameSaveOptions.highlightedTouchOffsets = new UIEdgeOffsets(30);
        inGameSaveOptions.onTouchDown += onTouchDownInsideButtons;
        // OK saves the toggles and returns to the main menu.
        inGameSaveOptions.onTouchUpInside += (UIButton a) =>
        {
            StartCoroutine(optionsOut());
            SoundButtons(0);
        };

        optionsTlo.localScale = new Vector3(1f, 1f*GlobalScale, 1f);

        optionsTlo.positionCenter();
        optionsNull.positionFromLeft(0.0f);

        highScoresLabel.hidden = true;
        onlineHiScoreOnOff.hidden = true;
        optionsLabel.hidden = true;
        soundLabel.hidden = true;
        musicLabel.hidden = true;
        optionsTlo.hidden = true;
        soundOnOff.hidden = true;
        musicOnOff.hidden = true;
        inGameSaveOptions.hidden = true;
        soundOnOff.disabled = true;
        musicOnOff.disabled = true;
        inGameSaveOptions.disabled = true;

        optionsNull.positionTo(0.01f,new Vector3(optionsNull.position.x,optionsNull.position.y+animOffset,optionsNull.position.z),Easing.Bounce.easeOut);
        optionsTlo.positionTo(0.01f,new Vector3(optionsTlo.position.x,optionsTlo.position.y+animOffset,optionsTlo.position.z),Easing.Bounce.easeOut);
    }
    /// <summary>
    /// Builds the tap-to-continue screen: a full-screen button at depth 9 and its label at depth 8,
    /// hidden and transparent.
    /// </summary>
    void TapToContinued()
    {
        tapToContinue = UIButton.create(escapesSheet, "tloCzarne.png", "tloCzarne.png", 0, 0, 9);
        tapToContinue.setSize(Screen.width + screenOffset, Screen.height + screenOffset);
        tapToContinue.centerize();
        tapToContinue.positionCenter();
        // Tapping restores time, fades the screen out, ramps music pitch up without writing enemy
        // speed, and tells the manager to start.
        tapToContinue.onTouchUpInside += (UIButton a) =>
        {
            Time.timeScale = 1.0f;
            StartCoroutine(TapToContinueOut());
            StartCoroutine(pitchIn(0.5f,false));
            gManager.startGame();
        };

        tapToContinueTxT = escapesSheet.addSprite("tapToContinue.png", 0, 0, 8);
        tapToContinueTxT.centerize();
        tapToContinueTxT.localScale = new Vector3(1f*GlobalScale, 1f*GlobalScale, 1f);
        tapToContinueTxT.positionCenter();

        tapToContinue.hidden = true;
        tapToContinueTxT.hidden = true;

        tapToContinue.alphaTo(0.01f,0.0f,Easing.Linear.easeOut);
        tapToContinueTxT.alphaTo(0.01f,0.0f,Easing.Linear.easeOut);
    }

    /// <summary>
    /// Fades the tap screen to 0.9 and its label to full over 0.3 s.
    /// </summary>
    IEnumerator TapToContinueIn()
    {
        guiAction = false;
        tapToContinueTxT.hidden = false;
        tapToContinue.hidden = false;
        
        UIAnimation ani = tapToContinue.alphaTo(0.3f,0.9f,Easing.Linear.easeIn);
        ani.autoreverse = false;
        UIAnimation ani2 = tapToContinueTxT.alphaTo(0.3f,1.0f,Easing.Linear.easeIn);
        ani2.autoreverse = false;
        yield return null;
    }

    /// <summary>
    /// Fades the tap screen out; its completion switches to isInGame and raises guiAction so
    /// PetlaGUIs starts the music, then brings in the HUD.
    /// </summary>
    IEnumerator TapToContinueOut()
    {
        // escAction blocks the escape key during the fade.
        escAction = true;

        UIAnimation ani = tapToContinue.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);
        ani.autoreverse = false;
        UIAnimation ani2 = tapToContinueTxT.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);
        ani2.autoreverse = false;

        if(showADS)
        {
            OnlineServices.Instance.HideBanner();
        }

        ani.onComplete = () =>
        {
            escAction = false;
            Time.timeScale = 1.0f;
            tapToContinue.hidden = true;
            tapToContinueTxT.hidden = true;
            guiType = gui.isInGame;
            guiAction = true;
            StartCoroutine(hudIn());
        };
        yield return null;
    }

    /// <summary>
    /// Checks connectivity by requesting internetAdress and recording whether the request ended
    /// without an error.
    /// </summary>
    IEnumerator googleConnection()
    {
        WWW www = new WWW(internetAdress);
        yield return www;
        if(www.error != null)
        {
            internetConnection = false;
        } 
        else
        {
            internetConnection = true;
        }
    }

    /// <summary>
    /// Raises music pitch toward 1 by time per real second, so time 0.5 takes about 2 s from 0.
    /// With enemySpeed it copies the pitch into gManager.pitch on each frame, and it has fxScr
    /// update speeds while ramping.
    /// </summary>
    public IEnumerator pitchIn(float time,bool enemySpeed)
    {
        pitchingIn = true;
        pitchingOut = false;

        

        if(fxScr)
        {
            fxScr.changeSpeed = true;
        }

        while(pitchingIn)
        {
            // Mathf.Clamp01 keeps the value in 0..1, so the exact test for 1 below is reached.
            gameObject.GetComponent<AudioSource>().pitch = Mathf.Clamp01(gameObject.GetComponent<AudioSource>().pitch + deltaRealtime * time);

            if(enemySpeed)
            {
                gManager.pitch = gameObject.GetComponent<AudioSource>().pitch;
            }
            if(fxScr)
            {
                fxScr.runChangeSpeed();
            }
            if(gameObject.GetComponent<AudioSource>().pitch==1)
            {
                
                pitchingIn = false;
                fxScr.changeSpeed = false;
            }
            
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Mirror of pitchIn: lowers pitch toward 0 by time per real second and stops there.
    /// </summary>
    public IEnumerator pitchOut(float time, bool enemySpeed)
    {
        pitchingOut = true;
        pitchingIn = false;

        if(fxScr)
        {
            fxScr.changeSpeed = true;
        }
        
        while(pitchingOut)
        {
            gameObject.GetComponent<AudioSource>().pitch = Mathf.Clamp01(gameObject.GetComponent<AudioSource>().pitch - deltaRealtime * time);
            
            if(enemySpeed)
            {
                gManager.pitch = gameObject.GetComponent<AudioSource>().pitch;
            }

            if(fxScr)
            {
                fxScr.runChangeSpeed();
            }
            if(gameObject.GetComponent<AudioSource>().pitch==0)
            {
                pitchingOut = false;
                
                if(fxScr)
                {
                    fxScr.changeSpeed = false;
                }
            }
            
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Plays the level sound, sets numeral and circle name from level, fades the banner in while
    /// the skulls slide in, holds 2 s, then reverses and hides.
    /// </summary>
    public IEnumerator levelUp(int level, string hellCircle)
    {
        if(PlayerPrefs.GetInt("soundOnOff") == 1)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(nextLevel,1f);
        }
        

       // Level 0 also shows circle I; numbers outside 0 to 10 keep the previous texts.
       if(level == 1 || level == 0)
        {
            aLevelNumber.text = "I";
            aLevel.text = "Limbo";
        } 
       
        if(level == 2)
        {
            aLevelNumber.text = "II";
            aLevel.text = "Lustful";
        } 

        if(level == 3)
        {
            aLevelNumber.text = "III";
            aLevel.text = "Gluttonous";
        } 

        if(level == 4)
        {
            aLevelNumber.text = "IV";
            // Two-part names are split over three lines to fit the band.
            aLevel.text = "Avaricious\n&\nProdigal";
        } 

        if(level == 5)
        {
            aLevelNumber.text = "V";
            aLevel.text = "Wrathful\n&\nSullen";
        } 

        if(level == 6)
        {
            aLevelNumber.text = "VI";
            aLevel.text = "Heretical";
        } 

        if(level == 7)
        {
            aLevelNumber.text = "VII";
            aLevel.text = "Violent";
        } 

        if(level == 8)
        {
            aLevelNumber.text = "VIII";
            aLevel.text = "Fraudulent";
        } 

        if(level == 9)
        {
            aLevelNumber.text = "IX";
            aLevel.text = "Treacherous";
        } 

        if(level == 10)
        {
            aLevelNumber.text = "X";
            aLevel.text = "HellCenter";
        } 

        yield return new WaitForSeconds(0.1f);

        LevelUpTlo2.hidden = false;
        aLevel.hidden = false;

        LevelUpTlo.hidden = false;
        aLevelNumber.hidden = false;

        lvlSkullL.hidden = false;
        lvlSkullR.hidden = false;

        lvlSkullL.positionTo(0.2f,new Vector3(lvlSkullL.position.x+animOffset,lvlSkullL.position.y,lvlSkullL.position.z),Easing.Linear.easeOut);
        lvlSkullR.positionTo(0.2f,new Vector3(lvlSkullR.position.x-animOffset,lvlSkullR.position.y,lvlSkullR.position.z),Easing.Linear.easeOut);

        UIAnimation ani = LevelUpTlo2.alphaTo(0.2f,0.5f,Easing.Linear.easeIn);
        ani.autoreverse = false;
        UIAnimation ani2 = aLevel.alphaTo(0.2f,0.8f,Easing.Linear.easeIn);
        ani2.autoreverse = false;

        UIAnimation ani3 = LevelUpTlo.alphaTo(0.2f,0.5f,Easing.Linear.easeIn);
        ani3.autoreverse = false;
        UIAnimation ani4 = aLevelNumber.alphaTo(0.2f,0.8f,Easing.Linear.easeIn);
        ani4.autoreverse = false;

        

        // A scaled wait: the banner stays up longer while time is slowed and waits while it is 0.
        yield return new WaitForSeconds(2f);

        UIAnimation ani5 = LevelUpTlo2.alphaTo(0.2f,0.0f,Easing.Linear.easeOut);
        ani5.autoreverse = false;
        UIAnimation ani6 = aLevel.alphaTo(0.2f,0.0f,Easing.Linear.easeOut);
        ani6.autoreverse = false;

        UIAnimation ani7 = LevelUpTlo.alphaTo(0.2f,0.0f,Easing.Linear.easeOut);
        ani7.autoreverse = false;
        UIAnimation ani8 = aLevelNumber.alphaTo(0.2f,0.0f,Easing.Linear.easeOut);
        ani8.autoreverse = false;

        lvlSkullL.positionTo(0.2f,new Vector3(lvlSkullL.position.x-animOffset,lvlSkullL.position.y,lvlSkullL.position.z),Easing.Linear.easeIn);
        lvlSkullR.positionTo(0.2f,new Vector3(lvlSkullR.position.x+animOffset,lvlSkullR.position.y,lvlSkullR.position.z),Easing.Linear.easeIn);

        // Hiding follows the numeral's fade, the last animation started.
        ani8.onComplete = () =>
        {
            LevelUpTlo2.hidden = true;
            aLevel.hidden = true;
            LevelUpTlo.hidden = true;
            aLevelNumber.hidden = true;
            lvlSkullL.hidden = true;
            lvlSkullR.hidden = true;
        };
        Debug.Log("levelUP "+hellCircle);
        yield return null;
    }

    /// <summary>
    /// Blocks the opposite zone for 0.01 s so it ignores touches in that moment.
    /// </summary>
    public IEnumerator leftControll()
    {
        Right.disabled = true;
        yield return new WaitForSeconds(0.01f);
        Right.disabled = false;
    }

    public IEnumerator rightControll()
    {
        Left.disabled = true;
        yield return new WaitForSeconds(0.01f);
        Left.disabled = false;
    }

    /// <summary>
    /// parm 0 waits one scaled second, fades the menu background out and destroys it; parm 1 shows
    /// it and fades it in over one second.
    /// </summary>
    IEnumerator mmTloAnim(int parm)
    {
        if(parm==0)
        {
            yield return new WaitForSeconds(1f);
            UIAnimation ani = mmTlo.alphaTo(0.3f,0.0f,Easing.Linear.easeIn);
            ani.autoreverse = false;
            ani.onComplete = () =>
            {
                mmTlo.destroy();
            };
        }
        if(parm==1)
        {
            mmTlo.hidden = false;
            UIAnimation ani = mmTlo.alphaTo(1.0f,1.0f,Easing.Linear.easeOut);
            ani.autoreverse = false;
        }
        yield return null;
    }

    /// <summary>
    /// Shows the Continue/New Game panel, fading its parts to alpha over time; the buttons are
    /// enabled and escAction cleared when the dark layer's fade ends.
    /// </summary>
    public IEnumerator continuedOrNotIn(float time,float alpha)
    {
        guiType = gui.newGameConfirm;

        continuedTlo.hidden = false;
        choiceTime.hidden = false;
        continueButton.hidden = false;
        choiceDoots.hidden = false;
        newGameButton.hidden = false;
        choiceTlo2.hidden = false;

        UIAnimation ani = continuedTlo.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani.autoreverse = false;

        UIAnimation ani2 = continueButton.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani2.autoreverse = false;

        UIAnimation ani3 = newGameButton.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani3.autoreverse = false;

        UIAnimation ani4 = choiceTime.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani4.autoreverse = false;

        UIAnimation ani5 = choiceDoots.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani5.autoreverse = false;

        // The dark layer fades to 0.8 whatever alpha is, so it stays translucent.
        UIAnimation ani6 = choiceTlo2.alphaTo (time,0.8f,Easing.Linear.easeOut);
        ani6.autoreverse = false;

        ani6.onComplete = () =>
        {
            escAction = false;
            continueButton.disabled = false;
            newGameButton.disabled = false;
        };
        yield return null;
    }

    /// <summary>
    /// Fades the choice panel out. On completion escAction decides the outcome: false starts
    /// loadGame, true (escape) returns to the main menu and re-enables its buttons; either way the
    /// panel is hidden and escAction cleared.
    /// </summary>
    public IEnumerator continuedOrNotOut(float time,float alpha)
    {
        UIAnimation ani = continuedTlo.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani.autoreverse = false;

        UIAnimation ani2 = continueButton.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani2.autoreverse = false;

        UIAnimation ani3 = newGameButton.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani3.autoreverse = false;

        UIAnimation ani4 = choiceTime.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani4.autoreverse = false;

        UIAnimation ani5 = choiceDoots.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani5.autoreverse = false;

        UIAnimation ani6 = choiceTlo2.alphaTo (time,alpha,Easing.Linear.easeOut);
        ani6.autoreverse = false;

        // Tied to the dots' fade, which has the same duration as the other parts.
        ani5.onComplete = () =>
        {
            if(!escAction)
            {
                StartCoroutine(loadGame());
            }
            else
            {
                guiType = gui.mainMenu;
                playButton.disabled = false;
                optionsButton.disabled = false;
                diffLevel.disabled = false;
                highScores.disabled = false;
                rateMeButton.disabled = false;

                // InAppPurchase is tested last, so it decides the button state when both flags are
                // set.
                if(showADS)
                {
                    removeAdvertisements.disabled = true;
                }
                if(InAppPurchase)
                {
                    removeAdvertisements.disabled = false;
                }
               
            }

            continuedTlo.hidden = true;
            choiceTime.hidden = true;
            continueButton.hidden = true;
            choiceDoots.hidden = true;
            newGameButton.hidden = true;
            choiceTlo2.hidden = true;

            escAction = false;
        };
        yield return null;
    }

    /// <summary>
    /// Width that keeps an image's aspect when its height is scaled to the screen: a 512x1024 image
    /// on a 768-high screen scales by 0.75 to 384 wide; the int cast truncates.
    /// </summary>
    public int newWidth (int maxHeight, int imgHeight, int imgWidth)
    {
        double scale = (double)Screen.height/imgHeight;
        int newWidth = (int) (imgWidth * scale);

        return newWidth;
    }

    /// <summary>
    /// Opens the yes/no dialog with a title chosen by parm: 0 exitMM, 3 newEscape after hiding the
    /// choice panel, other values exitFromGame, and 1 also dims the screen. It locks the menu and
    /// pause buttons, sets yesOrNoAction, and clears escAction half a second later so a held escape
    /// key does not answer it at once.
    /// </summary>
    IEnumerator yesOrNoIn(int parm)
    {
        if(parm == 0)
        {
            exitMM.hidden = false;
            yesOrNoAction = true;
        }
        else if(parm != 3)
        {
             exitFromGame.hidden = false;
        }

        if(parm == 1)
        {
            yesOrNoTlo2.hidden = false;
            yesOrNoTlo2.alphaTo(0.5f,0.8f,Easing.Linear.easeOut);
        }
        if(parm == 3)
        {
            newGameButton.disabled = true;
            continueButton.disabled = true;
            newGameButton.hidden = true;
            continueButton.hidden = true;
            continuedTlo.hidden = true;
            choiceTime.hidden = true;
            choiceDoots.hidden = true;
            newGameButton.hidden = true;
            newEscape.hidden = false;
        }
        pause.disabled = true;
        hDoots.hidden = false;
        yesOrNoTlo.hidden = false;
        yes.hidden = false;
        no.hidden = false;
        playButton.disabled = true;
        optionsButton.disabled = true;
        diffLevelStates.disabled = true;
        diffLevel.disabled = true;
        rateMeButton.disabled = true;   
        highScores.disabled = true;

        yesOrNoAction = true;

        yield return new WaitForSeconds(.5f);
        escAction = false;
        yield return null;
    }

    /// <summary>
    /// Closes the yes/no dialog and acts on parm: 0 reloads scene 1, 1 quits, 3 returns to game
    /// over, 4 to pause, 5 to the main menu, 6 to the choice panel, and 7 closes the choice panel
    /// so the game loads. yesOrNoAction ends false.
    /// </summary>
    IEnumerator yesOrNoOut(int parm)
    {
        pause.disabled = false;
        exitMM.hidden = true;
        exitFromGame.hidden = true;
        newEscape.hidden = true;
        hDoots.hidden = true;
        yesOrNoTlo.hidden = true;
        yes.hidden = true;
        no.hidden = true;
        pauseResume.disabled = false;
        pauseMainMenu.disabled = false;

        if(parm == 1)
        {
            OnlineServices.Instance.SignOutExitGame();
            Application.Quit();
        }
        // Same teardown as the Yes handler; this GUI and the UI root are destroyed because
        // DontDestroyOnLoad kept them.
        if(parm == 0)
        {
            gameover = true;
            gameover = false;
            Breed.Instance().RemoveAll();
            Application.LoadLevel(1);
            DestroyImmediate(gameObject);
            DestroyImmediate(uiObj);
        }
        // yesOrNoAction is cleared before the wait, so escape on game over goes back to the
        // continue path once escAction clears.
        if(parm == 3)
        {
            overDots.hidden = false;
            overTlo.hidden = false;
            gameOver.hidden = false;
            overRestart.hidden = false;
            overMainMenu.hidden = false;
            overRestart.disabled = false;
            overMainMenu.disabled = false;

            yesOrNoAction = false;
            
            // On game over the HUD pause button stays locked.
            if(guiType == gui.gOver)
            {
                pause.disabled = true;
            }
            yield return new WaitForSeconds(.5f);
            escAction = false;
        }
        // Back to the pause panel; escAction clears at once.
        if(parm == 4)
        {
            pause.disabled = false;
            pauseDots.hidden = false;
            pauseTlo.hidden = false;
            pauseResume.hidden = false;
            pauseMainMenu.hidden = false;
            pauseLabel.hidden = false;
            escAction = false;
        }
        
        // The dim layer fades out over 0.5 s, and escAction stays set a further 0.5 s so a
        // still-held escape key does not reopen the question straight away.
        if(parm == 5)
        {
            playButton.disabled = false;
            optionsButton.disabled = false;
            diffLevelStates.disabled = false;
            diffLevel.disabled = false;
            rateMeButton.disabled = false;
            highScores.disabled = false;
            removeAdvertisements.disabled = false;

            yesOrNoTlo2.hidden = false;
            yesOrNoTlo2.alphaTo(0.5f,0f,Easing.Linear.easeOut);

            yield return new WaitForSeconds(.5f);
            yesOrNoTlo2.hidden = true;
            yield return new WaitForSeconds(.5f);

            escAction = false;
        }
        // Back to the Continue/New Game panel, with escape blocked for half a second.
        if(parm == 6)
        {
            newGameButton.disabled = false;
            continueButton.disabled = false;
            newGameButton.hidden = false;
            continueButton.hidden = false;
            continuedTlo.hidden = false;
            choiceTime.hidden = false;
            choiceDoots.hidden = false;
            newGameButton.hidden = false;

            yield return new WaitForSeconds(.5f);
            escAction = false;
        }
         // After a touch on Yes escAction is false here, so continuedOrNotOut ends in loadGame.
         if(parm == 7)
        {
            StartCoroutine(continuedOrNotOut(0.3f,0f));
            StartCoroutine(mmTloAnim(0));
        }

        yesOrNoAction = false;
        yield return null;
    }

    /// <summary>
    /// Hides the banner, waits two scaled seconds, bounces the pause button and HUD in from
    /// animOffset along y, reveals the HUD and control zones, and shows the help overlay on level
    /// 0.
    /// </summary>
    IEnumerator hudIn()
    {
        if(showADS)
        {
            OnlineServices.Instance.HideBanner();
        }
        yield return new WaitForSeconds(2f);

        // positionFrom animates from the given point to the current position, so the widgets end
        // where the builders put them.
        pause.positionFrom(1.0f,new Vector3(pause.position.x,pause.position.y+animOffset,0),Easing.Bounce.easeOut);
        yield return new WaitForSeconds(.1f);
        hudNull.positionFrom(1.0f,new Vector3(hudNull.position.x,hudNull.position.y+animOffset,0),Easing.Bounce.easeOut);

        pause.hidden = false;
        scores.hidden = false;
        lives.hidden = false;
        hudScores.hidden = false;
        hudLives.hidden = false;
        Left.hidden = false;
        Right.hidden = false;

        if(gManager.actualLevel == 0)
        {
            StartCoroutine(helpInfoIn());
        }
    }

    /// <summary>
    /// Drops the pause panel, dims the screen to 0.8, locks player control and shows the banner;
    /// when the drop ends it enables the panel, disables the control zones and stops time.
    /// </summary>
    IEnumerator pauseIn()
    {
        UIAnimation ani = pauseTlo.positionTo(0.02f,new Vector3(pauseTlo.position.x,pauseTlo.position.y-animOffset,pauseTlo.position.z),Easing.Bounce.easeOut);
        ani.autoreverse = false;
        UIAnimation ani2 = pauseNull.positionTo(0.02f,new Vector3(pauseNull.position.x,pauseNull.position.y-animOffset,pauseNull.position.z),Easing.Bounce.easeOut);
        ani2.autoreverse = false;
        isPaused = true;
        guiType = gui.pause;

        pauseResume.disabled = true;
        pauseMainMenu.disabled = true;
        StartCoroutine(FadeIn(0.8f,0.1f));
        pause.disabled = true;
        pauseDots.hidden = false;
        pauseTlo.hidden = false;
        pauseLabel.hidden = false;
        pauseResume.hidden = false;
        pauseMainMenu.hidden = false;
        gManager.playerScr.canControll = false;

        ani2.onComplete = () =>
        {
            escAction = false;
            pause.disabled = false;
            Left.disabled = true;
            Right.disabled = true;
            pauseResume.disabled = false;
            pauseMainMenu.disabled = false;
            // Time is stopped only once the drop has finished.
            Time.timeScale = 0;
        };

        if(showADS)
        {
            OnlineServices.Instance.ShowBanner();
        }
        yield return null;
    }

    /// <summary>
    /// Lifts the pause panel, fades the dimming out and sets a slow 0.015 time scale that Counter
    /// later returns to 1; the lift's completion restores control and isInGame, and reloads scene 1
    /// if gameover is set.
    /// </summary>
    IEnumerator pauseOut()
    {
        UIAnimation ani = pauseTlo.positionTo(0.02f,new Vector3(pauseTlo.position.x,pauseTlo.position.y+animOffset,pauseTlo.position.z),Easing.Bounce.easeIn);
        ani.autoreverse = false;
        UIAnimation ani2 = pauseNull.positionTo(0.02f,new Vector3(pauseNull.position.x,pauseNull.position.y+animOffset,pauseNull.position.z),Easing.Bounce.easeIn);
        ani2.autoreverse = false;
        pauseResume.disabled = true;
        pauseMainMenu.disabled = true;
        pause.disabled = true;
        StartCoroutine(FadeOut(0.5f));
        Time.timeScale = 0.015f;

        ani.onComplete = () =>
        {
            Left.disabled = false;
            Right.disabled = false;
            pauseResume.disabled = false;
            pauseMainMenu.disabled = false;
            pause.disabled = false;
            pauseDots.hidden = true;
            pauseTlo.hidden = true;
            pauseLabel.hidden = true;
            pauseResume.hidden = true;
            pauseMainMenu.hidden = true;
            gManager.playerScr.canControll = true;
            guiType = gui.isInGame;
            isPaused = false;
            escAction = false;

            if(gameover)
            {
                gameover = false;
                Breed.Instance().RemoveAll();
                Application.LoadLevel(1);
                DestroyImmediate(gameObject);
                DestroyImmediate(uiObj);
            }

            if(showADS)
            {
                OnlineServices.Instance.HideBanner();
            }
        };
        yield return null;
    }

    /// <summary>
    /// Ramps pitch down with enemy speed untouched, drops the game-over panel, locks control and
    /// buttons, dims to 0.8 and asks OnlineServices to load a full-screen ad. When the drop ends it
    /// enables the buttons, posts the score to the leaderboard for the saved difficulty if signed
    /// in, and may show an ad.
    /// </summary>
    IEnumerator gameOverIn()
    {
        escAction = true;
        
        StartCoroutine(pitchOut(0.5f,false));
        UIAnimation ani = overTlo.positionTo(0.5f,new Vector3(overTlo.position.x,overTlo.position.y-animOffset,overTlo.position.z),Easing.Bounce.easeOut);
        ani.autoreverse = false;
        UIAnimation ani2 = overNull.positionTo(0.5f,new Vector3(overNull.position.x,overNull.position.y-animOffset,overNull.position.z),Easing.Bounce.easeOut);
        ani2.autoreverse = false;
        overDots.hidden = false;
        overTlo.hidden = false;
        gameOver.hidden = false;
        overRestart.hidden = false;
        overMainMenu.hidden = false;
        gManager.playerScr.canControll = false;
        overRestart.disabled = true;
        overMainMenu.disabled = true;
        pause.disabled = true;
        StartCoroutine(FadeIn(0.8f,0.5f));
  
        if(showADS)
        {
            OnlineServices.Instance.LoadFullScreen();
        }

        ani2.onComplete = () =>
        {
            escAction = false;
            overRestart.disabled = false;
            overMainMenu.disabled = false;

            if(OnlineServices.Instance.isAuthenticated())
            {
                OnlineServices.Instance.PostScore(gManager.score, PlayerPrefs.GetInt("diffLvl"));
            }

            Debug.Log("Scores "+gManager.score);

            // Ad odds: a 75% chance of an ad, split evenly, so about 37.5% ShowADS, 37.5%
            // ShowFullScreen and 25% none.
            if(showADS && UnityEngine.Random.value < 0.75f)
            {
                if(UnityEngine.Random.value > 0.5f)
                {
                    OnlineServices.Instance.ShowADS();
                }
                else
                {
                    OnlineServices.Instance.ShowFullScreen();
                }
            }
        };
        // Runs at once, before the drop completes, so the music stops as the panel appears.
        gameObject.GetComponent<AudioSource>().Stop();
        yield return null;
    }

    /// <summary>
    /// Lifts the game-over panel and fades the dimming out at normal time; on completion it
    /// restores control, returns to isInGame and runs the countdown under a 0.015 time scale, which
    /// Counter(0) ends by setting 1.
    /// </summary>
    IEnumerator gameOverOut()
    {
        UIAnimation ani = overTlo.positionTo(0.5f,new Vector3(overTlo.position.x,overTlo.position.y+animOffset,overTlo.position.z),Easing.Bounce.easeIn);
        ani.autoreverse = false;
        UIAnimation ani2 = overNull.positionTo(0.5f,new Vector3(overNull.position.x,overNull.position.y+animOffset,overNull.position.z),Easing.Bounce.easeIn);
        ani2.autoreverse = false;
        overRestart.disabled = true;
        overMainMenu.disabled = true;
        StartCoroutine(FadeOut(0.5f));
        Time.timeScale = 1f;

        ani2.onComplete = () =>
        {
            pause.disabled = false;
            overDots.hidden = true;
            overTlo.hidden = true;
            gameOver.hidden = true;
            overRestart.hidden = true;
            overMainMenu.hidden = true;
            gManager.playerScr.canControll = true;

            if(gameover)
            {
                gameover = false;
                Breed.Instance().RemoveAll();
                Application.LoadLevel(1);
                DestroyImmediate(gameObject);
                DestroyImmediate(uiObj);
            }

            guiType = gui.isInGame;
            escAction = false;
            
            if(showADS)
            {
                OnlineServices.Instance.HideBanner();
            }
            // The countdown starts before timeScale drops to 0.015, within the same callback.
            StartCoroutine(Counter(0));
            Time.timeScale = 0.015f;
        };
        yield return null;
    }

//NEXT LEVEL


    IEnumerator LoadingInfoAnim(bool loadingIn)
    {
        // Clears guiAction, then waits 0.1 s before the label moves.
        guiAction = false;
        yield return new WaitForSeconds(.1f);

        if(loadingIn)
        {
            Loading.hidden = false;
        }

        UIAnimation ani;
        if(loadingIn)
        {
            // In: slides right by animOffset back to its anchor; out: slides left again and starts
            // loadLevelScreenOut.
            ani = Loading.positionTo(0.5f,new Vector3(Loading.position.x+animOffset,Loading.position.y,Loading.position.z),Easing.Bounce.easeOut);
        }
        else
        {
            ani = Loading.positionTo(0.5f,new Vector3(Loading.position.x-animOffset,Loading.position.y,Loading.position.z),Easing.Bounce.easeOut);
            StartCoroutine(loadLevelScreenOut());
        }
        
        ani.onComplete = () =>
        {
            
            if(!loadingIn)
            {
                Loading.hidden = true;
            }
        };
        yield return null;
    }

    /// <summary>
    /// Fades out the menu background, shows the splash, and when its title is fully visible loads
    /// scene 2 and starts watching for the load to end.
    /// </summary>
    IEnumerator loadLevelScreenIn()
    {
        guiAction = true;
        StartCoroutine(mmTloAnim(0));
        splashImg.hidden = false;
        howToplay.hidden = false;
        splashTlo.hidden = false;

        UIAnimation ani = splashImg.alphaTo(0.4f,1.0f,Easing.Linear.easeIn);
        ani.autoreverse = false;
        UIAnimation ani2 = howToplay.alphaTo(0.4f,1.0f,Easing.Linear.easeIn);
        ani2.autoreverse = false;

        ani2.onComplete = () =>
        {
            Application.LoadLevel(2);
            StartCoroutine(loadingTimeOffset());
        };
        yield return null;
    }

    /// <summary>
    /// Fades the splash out, opens the tap-to-continue screen, and removes the black layer once the
    /// splash is gone.
    /// </summary>
    IEnumerator loadLevelScreenOut()
    {
        escAction = false;
        guiAction = false;

        UIAnimation ani = splashImg.alphaTo(0.4f,0.0f,Easing.Linear.easeOut);
        ani.autoreverse = false;
        UIAnimation ani2 = howToplay.alphaTo(0.4f,0.0f,Easing.Linear.easeOut);
        ani2.autoreverse = false;

        StartCoroutine(TapToContinueIn());

        ani.onComplete = () =>
        {
            splashImg.hidden = true;
            howToplay.hidden = true;
            splashTlo.hidden = true;
            
            StartCoroutine(FadeOut(0.5f));
        };
        yield return null;
    }

//MainMenu 
    IEnumerator loadGame()
    {
        // Starts the game from the menu: hides the menu, waits a second, silences music by setting
        // its pitch to 0 (the tap handler's pitchIn raises it), then shows the splash and loading
        // label.
        escAction = true;
        guiAction = false;
        StartCoroutine(mainMenuOut());
        yield return new WaitForSeconds(1f); 
        gameObject.GetComponent<AudioSource>().pitch = 0f;
        StartCoroutine(loadLevelScreenIn());
        StartCoroutine(LoadingInfoAnim(true));
        yield return null;
    }

    /// <summary>
    /// Polls Application.isLoadingLevel once per frame and slides the loading label out when the
    /// load is done.
    /// </summary>
    IEnumerator loadingTimeOffset()
    {
        guiAction = false;
        bool loading = true;

        while (loading) 
        {
            
            if(!Application.isLoadingLevel)
            {
                StartCoroutine(LoadingInfoAnim(false));
                loading = false;
            }
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Reveals the main menu: buttons locked, difficulty read from diffLvl (index 1 if unset),
    /// sign-in attempts started, background faded in, then logo, buttons and dots faded in 0.1 s
    /// apart and the skulls slid in. When the left skull lands the buttons unlock; high scores
    /// needs a signed-in user, otherwise it stays at half alpha.
    /// </summary>
    IEnumerator mainMenuIn()
    {
        playButton.disabled = true;
        optionsButton.disabled = true;
        diffLevel.disabled = true;
        highScores.disabled = true;
        rateMeButton.disabled = true;
        removeAdvertisements.disabled = true;

        if(PlayerPrefs.HasKey("diffLvl"))
        {
        diffLevelStates.state = PlayerPrefs.GetInt("diffLvl");
        }
        else
        {
            diffLevelStates.state = 1;
        }

        // UserLogin keeps retrying sign-in while this screen is current.
        StartCoroutine(UserLogin());
        yield return new WaitForSeconds(0.2f);

        StartCoroutine(mmTloAnim(1));

        buttonsDots1.hidden = false;
        buttonsDots2.hidden = false;
        buttonsDots3.hidden = false;
        skullRight.hidden = false;
        skullLeft.hidden = false;
        playButton.hidden = false;
        optionsButton.hidden = false;
        diffLevelStates.hidden = false;
        diffLevel.hidden = false;
        rateMeButton.hidden = false;
        highScores.hidden = false;
        
        escapeLogo.hidden = false;
        anAdrenaline.hidden = false;

        // InAppPurchase is checked last and wins when both flags are set.
        if(showADS)
        {
            removeAdvertisements.hidden = true;   
        }
        if(InAppPurchase)
        {
            removeAdvertisements.hidden = false; 
        }  

        UIAnimation ani = escapeLogo.positionTo(1.0f, new Vector3(escapeLogo.position.x, escapeLogo.position.y-animOffset, escapeLogo.position.z), Easing.Bounce.easeOut);
        ani.autoreverse = false;
        ani.onComplete = () =>
        {
            UIAnimation ani7 = anAdrenaline.alphaTo(0.5f,1f,Easing.Linear.easeOut);
            ani7.autoreverse = false;
        };

        yield return new WaitForSeconds(.1f);

        UIAnimation ani2 = playButton.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani2.autoreverse = false;

        yield return new WaitForSeconds(.1f);

        UIAnimation ani11 = diffLevel.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani11.autoreverse = false;

        yield return new WaitForSeconds(.1f);

        UIAnimation ani4 = highScores.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani4.autoreverse = false;
        UIAnimation ani12 = buttonsDots1.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani12.autoreverse = false;

        yield return new WaitForSeconds(.1f);
  
        UIAnimation ani3 = optionsButton.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani3.autoreverse = false;
        UIAnimation ani13 = buttonsDots2.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani13.autoreverse = false;
        UIAnimation ani5 = diffLevelStates.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani5.autoreverse = false;

        yield return new WaitForSeconds(.1f);

        UIAnimation ani10 = rateMeButton.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani10.autoreverse = false;
        UIAnimation ani14 = buttonsDots3.alphaTo(0.5f,1.0f,Easing.Linear.easeInOut);
        ani14.autoreverse = false;

        yield return new WaitForSeconds(.1f);

        skullRight.positionTo(0.8f, new Vector3(skullRight.position.x-animOffset,skullRight.position.y,skullRight.position.z),Easing.Quartic.easeOut);
        UIAnimation ani16 = skullLeft.positionTo(0.8f, new Vector3(skullLeft.position.x+animOffset,skullLeft.position.y,skullLeft.position.z),Easing.Quartic.easeOut);

        yield return new WaitForSeconds(.5f);

        removeAdvertisements.alphaTo(0.5f,1.0f,Easing.Linear.easeOut);

        // The left skull's slide is the last menu animation started, so its end unlocks the menu.
        ani16.onComplete = () =>
        {
            escAction = false;
            playButton.disabled = false;
            optionsButton.disabled = false;
            diffLevel.disabled = false;

            if(OnlineServices.Instance.isAuthenticated())
            {
                highScores.disabled = false;
                highScores.alphaTo(0.1f,1.0f,Easing.Linear.easeInOut);
            }
            else
            {
                highScores.alphaTo(0.1f,0.5f,Easing.Linear.easeInOut);
            }

            rateMeButton.disabled = false;
            
            if(showADS)
            {
                OnlineServices.Instance.ShowBanner();
            }
        };
        yield return null;
    }

    /// <summary>
    /// Enables the high scores button after a sign-in when the OnlineHighScores pref is 1.
    /// </summary>
    public void LoginSuccess()
    {
        if(PlayerPrefs.GetInt("OnlineHighScores") == 1)
        {
            highScores.disabled = false;
            highScores.alphaTo(0.1f,1.0f,Easing.Linear.easeInOut);
        }
    }
    /// <summary>
    /// Retries sign-in once per scaled second while unauthenticated and on the main menu; leaving
    /// the menu ends the loop.
    /// </summary>
    IEnumerator UserLogin()
    {
        while (!OnlineServices.Instance.isAuthenticated() && guiType == gui.mainMenu)
        {
            OnlineServices.Instance.InitGooglePlay();
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Hides the main menu in the reverse of mainMenuIn's order, starts optionsIn when guiType is
    /// options, and hides the widgets once the play button's fade ends.
    /// </summary>
    IEnumerator mainMenuOut()
    {
        playButton.disabled = true;
        optionsButton.disabled = true;
        diffLevel.disabled = true;
        highScores.disabled = true;
        rateMeButton.disabled = true;
        removeAdvertisements.disabled = true;
        
        UIAnimation ani = escapeLogo.positionTo(1.0f, new Vector3(escapeLogo.position.x, escapeLogo.position.y+animOffset, escapeLogo.position.z), Easing.Bounce.easeIn);
        ani.autoreverse = false;

        UIAnimation ani7 = anAdrenaline.alphaTo(0.5f,0f,Easing.Linear.easeOut);
        ani7.autoreverse = false;

        removeAdvertisements.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);

        yield return new WaitForSeconds(.1f);

        skullRight.positionTo(0.8f, new Vector3(skullRight.position.x+animOffset,skullRight.position.y,skullRight.position.z),Easing.Quartic.easeIn);
        skullLeft.positionTo(0.8f, new Vector3(skullLeft.position.x-animOffset,skullLeft.position.y,skullLeft.position.z),Easing.Quartic.easeIn);
        
        yield return new WaitForSeconds(.1f);

        removeAdvertisements.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);

        yield return new WaitForSeconds(.1f);

        UIAnimation ani10 = rateMeButton.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani10.autoreverse = false;
        UIAnimation ani14 = buttonsDots3.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani14.autoreverse = false;

        yield return new WaitForSeconds(.1f);

        UIAnimation ani3 = optionsButton.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani3.autoreverse = false;
        UIAnimation ani13 = buttonsDots2.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani13.autoreverse = false;

        yield return new WaitForSeconds(.1f);
        
        UIAnimation ani4 = highScores.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani4.autoreverse = false;
        UIAnimation ani12 = buttonsDots1.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani12.autoreverse = false;

       

        yield return new WaitForSeconds(.1f);

        UIAnimation ani11 = diffLevel.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani11.autoreverse = false;
        UIAnimation ani5 = diffLevelStates.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani5.autoreverse = false;

        yield return new WaitForSeconds(.1f);

        UIAnimation ani2 = playButton.alphaTo(0.5f,0.0f,Easing.Linear.easeInOut);
        ani2.autoreverse = false;

        // Reached after seven 0.1 s waits, about 0.7 s of scaled time, so options open while the
        // menu is still fading.
        if(guiType == gui.options)
        {
            StartCoroutine(optionsIn());
        }

        ani2.onComplete = () =>
        {
            escAction = false;
            guiAction = false;
            playButton.hidden = true;
            optionsButton.hidden = true;
            diffLevelStates.hidden = true;
            diffLevel.hidden = true;
            rateMeButton.hidden = true;
            highScores.hidden = true;
            escapeLogo.hidden = true;
            anAdrenaline.hidden = true;
            buttonsDots1.hidden = true;
            buttonsDots2.hidden = true;
            buttonsDots3.hidden = true;
            skullRight.hidden = true;
            skullLeft.hidden = true;
            removeAdvertisements.hidden = true;
        };
        yield return null;
    }

    /// <summary>
    /// Sets each toggle from its pref (0 selects, 1 clears), drops the panel, and enables the
    /// controls and clears escAction when it lands.
    /// </summary>
    IEnumerator optionsIn()
    {

        // PlayerPrefs.GetInt returns 0 for a missing key, but Start writes 1 for any of these
        // three that is missing.
        if (PlayerPrefs.GetInt("soundOnOff") == 0)  // sound
        {
            soundOnOff.selected = true;
        }

        if (PlayerPrefs.GetInt("soundOnOff") == 1)
        {
            soundOnOff.selected = false;
        }

        if (PlayerPrefs.GetInt("musicOnOff") == 0) //music
        {
            musicOnOff.selected = true;
        }

        if (PlayerPrefs.GetInt("musicOnOff") == 1)
        {
            musicOnOff.selected = false;
        }

        if (PlayerPrefs.GetInt("OnlineHighScores") == 0)
        {
            onlineHiScoreOnOff.selected = true;
        }
        if (PlayerPrefs.GetInt("OnlineHighScores") == 1)
        {
            onlineHiScoreOnOff.selected = false;
        }
        
            UIAnimation ani = optionsNull.positionTo(1.0f,new Vector3(optionsNull.position.x,optionsNull.position.y-animOffset,optionsNull.position.z),Easing.Bounce.easeOut);
            ani.autoreverse = false;
            UIAnimation ani2 = optionsTlo.positionTo(1.0f,new Vector3(optionsTlo.position.x,optionsTlo.position.y-animOffset,optionsTlo.position.z),Easing.Bounce.easeOut);
            ani2.autoreverse = false;

            optionsLabel.hidden = false;
            soundLabel.hidden = false;
            musicLabel.hidden = false;
            optionsTlo.hidden = false;
            soundOnOff.hidden = false;
            musicOnOff.hidden = false;
            highScoresLabel.hidden = false;
            onlineHiScoreOnOff.hidden = false;
            inGameSaveOptions.hidden = false;

            ani2.onComplete = () =>
            {
                escAction = false;
                soundOnOff.disabled = false;
                musicOnOff.disabled = false;
                onlineHiScoreOnOff.disabled = false;
                inGameSaveOptions.disabled = false;
            };
        yield return null;
    }

    /// <summary>
    /// Saves the toggles (selected stores 0, otherwise 1), lifts the panel, locks its controls and
    /// requests the main menu; the panel hides when the lift ends.
    /// </summary>
    IEnumerator optionsOut()
    {
        if (soundOnOff.selected)  // sound
        {
            PlayerPrefs.SetInt("soundOnOff",0);
        }
        else
        {
            PlayerPrefs.SetInt("soundOnOff",1);
        }


        if (musicOnOff.selected) //music
        {
            PlayerPrefs.SetInt("musicOnOff",0);
        }
        else
        {
            PlayerPrefs.SetInt("musicOnOff",1);
        }

        if (onlineHiScoreOnOff.selected)
        {
            PlayerPrefs.SetInt("OnlineHighScores",0);
        }
        else
        {
            PlayerPrefs.SetInt("OnlineHighScores",1);
        }

        PlayerPrefs.Save();

        optionsNull.positionTo(0.8f,new Vector3(optionsNull.position.x,optionsNull.position.y+animOffset,optionsNull.position.z),Easing.Bounce.easeIn);
        UIAnimation ani2 = optionsTlo.positionTo(0.8f,new Vector3(optionsTlo.position.x,optionsTlo.position.y+animOffset,optionsTlo.position.z),Easing.Bounce.easeIn);
        ani2.autoreverse = false;

        soundOnOff.disabled = true;
        musicOnOff.disabled = true;
        inGameSaveOptions.disabled = true;
        onlineHiScoreOnOff.disabled = true;
        // PetlaGUIs reacts by starting mainMenuIn while the options panel is still lifting.
        guiType = gui.mainMenu;
        guiAction = true;

        ani2.onComplete = () =>
        {
            escAction = false;
            optionsLabel.hidden = true;
            soundLabel.hidden = true;
            musicLabel.hidden = true;
            optionsTlo.hidden = true;
            soundOnOff.hidden = true;
            musicOnOff.hidden = true;
            highScoresLabel.hidden = true;
            onlineHiScoreOnOff.hidden = true;
            inGameSaveOptions.hidden = true;
        };
        yield return null;
    }

    /// <summary>
    /// Shows the black layer and fades it to alpha over time; note the order, alpha first, then
    /// duration.
    /// </summary>
    IEnumerator FadeIn(float alpha, float time)
    {
        blackTlo.hidden = false;
        UIAnimation ani = blackTlo.alphaTo(time,alpha,Easing.Linear.easeIn);
        ani.autoreverse = false;
        yield return null;
    }

    /// <summary>
    /// Fades the black layer to 0 and hides it when done.
    /// </summary>
    IEnumerator FadeOut(float time)
    {
        blackTlo.hidden = false;
        UIAnimation ani = blackTlo.alphaTo(time,0.0f,Easing.Linear.easeOut);
        ani.autoreverse = false;

        ani.onComplete = () =>
        {
            blackTlo.hidden = true;
        };
        yield return null;
    }
    
    /// <summary>
    /// Full black flash: 0.5 s to opaque, then 0.5 s back, then hidden.
    /// </summary>
    IEnumerator blackFadeIn()
    {
        blackTlo.hidden = false;
        UIAnimation ani = blackTlo.alphaTo(0.5f,1.0f,Easing.Linear.easeIn);
        ani.autoreverse = false;

        // chain waits for the first fade to end before the second starts.
        yield return ani.chain();

        UIAnimation ani2 = blackTlo.alphaTo(0.5f,0.0f,Easing.Linear.easeOut);
        ani2.autoreverse = false;

        ani2.onComplete = () =>
        {
            blackTlo.hidden = true;
        };
        yield return null;
    }

    /// <summary>
    /// Shared touch-down feedback: tints the pressed button red over 0.1 s and, through
    /// autoreverse, back again.
    /// </summary>
    public void onTouchDownInsideButtons(UIButton sender)
	{
		UIAnimation a = sender.colorTo(0.1f, Color.red, Easing.Sinusoidal.easeInOut);
		a.autoreverse = true;
	}
}
