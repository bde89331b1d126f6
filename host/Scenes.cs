/*
 * Builds each scene's objects in code when the engine asks for scene n, since Game.Start makes
 * Build the engine's scene builder. Each builder creates GameObjects, adds the script components
 * and fills their inspector fields directly. Scene 0 holds only the splash script with a blank
 * texture. Scene 1 wires the menu's GUIs component to a UI root with three sprite sheets and blank
 * sounds. Scene 2 builds the camera with GameManager, the player with five lanes, a spawner with
 * five spawn points and an inactive enemy template, and two spectrum objects that share the music
 * clip.
 */
using UnityEngine;

/// <summary>
/// The scene table: scenes 0 (splash), 1 (menu) and 2 (game), built in code with only the objects,
/// tags and inspector values the scripts look up. No engine scene files exist; missing art and
/// sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>The music clip: the WAV the host was given, or silence.</summary>
    public static AudioClip music;

    /// <summary>
    /// A number other than 0, 1 or 2 builds nothing and leaves the scene empty.
    /// </summary>
    public static void Build(int n)
    {
        if (n == 0) Splash();
        if (n == 1) Menu();
        if (n == 2) Game();
    }

    /// <summary>
    /// A one-sample mono clip at 48 kHz, used as a silent placeholder for every sound field that
    /// has no file.
    /// </summary>
    static AudioClip Blank(string name) => AudioClip.Create(name, 1, 1, 48000, false);

    static void Splash()
    {
        // The texture's name lets Look list it by name rather than by its 1600x900 size.
        new GameObject("Splash").AddComponent<InitGameSplashScreen>().splash = new Texture2D(1600, 900) { name = "splash" };
    }

    static void Menu()
    {
        GameObject uiRoot = new GameObject("UI");
        uiRoot.AddComponent<UI>();
        // All three sheets are components of the same root, so UI.visible gathers the sprites of
        // each of them into one front-to-back list.
        UIToolkit escapes = uiRoot.AddComponent<UIToolkit>();
        UIToolkit images = uiRoot.AddComponent<UIToolkit>();
        UIToolkit text = uiRoot.AddComponent<UIToolkit>();

        GameObject controlls = new GameObject("Controlls") { tag = "Controlls" };
        GUIs guis = controlls.AddComponent<GUIs>();
        controlls.AddComponent<OnlineServices>();
        controlls.AddComponent<adsManager>();
        controlls.AddComponent<AudioSource>();
        guis.uiObj = uiRoot;
        guis.escapesSheet = escapes;
        guis.imagesSpritesSheet = images;
        guis.TextKit = text;
        guis.showADS = true;
        guis.forGooglePlay = true;
        guis.InAppPurchase = false;
        guis.fontColor = Color.white;
        guis.music = music;
        guis.buttons = Blank("buttons");
        guis.diffLvlButtons = Blank("diffLvlButtons");
        guis.nextLevel = Blank("nextLevel");
    }

    /// <summary>
    /// Places an object and switches it off, so it takes no part in frames until something
    /// activates it.
    /// </summary>
    static GameObject Inactive(string name, Vector3 position)
    {
        GameObject o = new GameObject(name);
        o.transform.position = position;
        o.SetActive(false);
        return o;
    }

    static ParticleSystem Effect(string name, Vector3 position) => Inactive(name, position).AddComponent<ParticleSystem>();

    static void Game()
    {
        // The tag must be GameManager because MyEnemy finds this object with FindWithTag and then
        // calls GetComponent<GameManager>. FXs also calls GetComponent<GameManager> on its own
        // object, so both components must stay on this camera.
        GameObject camera = new GameObject("Main Camera") { tag = "GameManager" };
        camera.transform.position = new Vector3(0, 6, -10);
        GameManager manager = camera.AddComponent<GameManager>();
        FXs fx = camera.AddComponent<FXs>();
        camera.AddComponent<CameraShake>();
        manager.Devil = Inactive("Devil", new Vector3(-8, 4, 30));
        manager.Devil2 = Inactive("Devil2", new Vector3(8, 4, 30));
        manager.Devil3 = Inactive("Devil3", new Vector3(-8, 4, 50));
        manager.Devil4 = Inactive("Devil4", new Vector3(8, 4, 50));
        ParticleSystem fireRain = Effect("fireRain", new Vector3(0, 10, 20));
        ParticleSystem smokeDust = Effect("smokeDust", new Vector3(0, 0, 20));
        ParticleSystem fireLeft = Effect("DiabloFire", new Vector3(-10, 0, 30));
        ParticleSystem fireRight = Effect("DiabloFire", new Vector3(10, 0, 30));
        manager.fireRain = fireRain.gameObject;
        manager.smokeDust = smokeDust.gameObject;
        manager.DiabloFire = new[] { fireLeft.gameObject, fireRight.gameObject };
        // Every effect listed here follows the game's pitch in FXs.runChangeSpeed. The star effect
        // is not in this list.
        fx.effects = new[] { fireRain, smokeDust, fireLeft, fireRight };

        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0, 0, -0.5f);
        MyPlayer myPlayer = player.AddComponent<MyPlayer>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Collider>();
        myPlayer.PlayerPositions = new Transform[5];
        myPlayer.tors = new GameObject[5];
        // The five lanes sit at x = -4 + 2i, which gives -4, -2, 0, 2 and 4 for i from 0 to 4, at
        // the player's z of -0.5. Each tor starts on its lane.
        for (int i = 0; i < 5; i++)
        {
            myPlayer.PlayerPositions[i] = new GameObject("PlayerPosition" + i).transform;
            myPlayer.PlayerPositions[i].position = new Vector3(-4 + 2 * i, 0, -0.5f);
            myPlayer.tors[i] = new GameObject("tor" + i);
            myPlayer.tors[i].transform.position = myPlayer.PlayerPositions[i].position;
        }
        myPlayer.fxLocator = new GameObject("fxLocator").transform;
        myPlayer.getPowerUpEffect = Inactive("getPowerUpEffect", default);
        myPlayer.kamera = camera;
        myPlayer.getStarEffect = Effect("getStarEffect", default);
        myPlayer.enemyHitEffect = Effect("enemyHitEffect", default);
        myPlayer.enemySound = Blank("enemySound");
        myPlayer.powerSound = Blank("powerSound");
        myPlayer.newLifeSound = Blank("newLifeSound");
        // The star effect is one particle system shared by MyPlayer's getStarEffect and
        // FXs.angelParticles.
        fx.angelParticles = myPlayer.getStarEffect;

        GameObject spawnerObject = new GameObject("Spawner");
        Spawner spawner = spawnerObject.AddComponent<Spawner>();
        for (int i = 0; i < 5; i++)
        {
            // The SpawnPoint array is indexed but not created here, so Spawner must already hold
            // at least five slots.
            spawner.SpawnPoint[i] = new GameObject("SpawnPoint" + i).transform;
            spawner.SpawnPoint[i].position = new Vector3(-4 + 2 * i, 0, 40);
            // A 180-degree turn about y makes forward point along -z, toward the player. MyEnemy
            // moves along its forward, and toPlayer·forward equals z + 0.5. It goes back to the
            // pool once that value is below -passDistance (-2), which happens when z < -2.5.
            spawner.SpawnPoint[i].rotation = Quaternion.Euler(0, 180, 0);
        }
        // The camera tagged GameManager is made earlier in this builder, because MyEnemy.Awake
        // looks it up. MyEnemy.OnEnable replaces this Enemy tag on each spawn.
        GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.AddComponent<Collider>();
        enemy.AddComponent<MyEnemy>();
        enemy.SetActive(false);
        spawner.Enemy = enemy;

        GameObject spectrum = new GameObject("SpectrumData");
        // Both spectrum objects use Scenes.music, which Game.Start sets to a silent clip when no
        // WAV was given.
        spectrum.AddComponent<AudioSource>().clip = music;
        spectrum.GetComponent<AudioSource>().Play();
        SpectrumData data = spectrum.AddComponent<SpectrumData>();
        data.ball = new GameObject("SpectrumBall");
        data.ball2 = new GameObject("SpectrumBall2");
        data.ball2.AddComponent<Renderer>();
        data.pointLight = new GameObject("SpectrumLight").AddComponent<Light>();

        GameObject spectrum2 = new GameObject("Spectrum2");
        spectrum2.AddComponent<AudioSource>().clip = music;
        Spectrum2 band = spectrum2.AddComponent<Spectrum2>();
        band.audioClip = music;
        band.ball = new GameObject("Spectrum2Ball");
    }
}
