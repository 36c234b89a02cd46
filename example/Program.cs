// The start: does Unity's part for the game's scripts. It registers the build list, builds each scene's objects in
// code (placeholders, no art) with the fields that the scripts read wired, loads scene 0, then plays typed commands,
// one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Must run before Host.Load, which looks scenes up in Host.Scenes by build index.
Scenes.Register();
// Builds scene 0, Splash, before any command is read.
Host.Load(0);
// Host.quit is checked before reading, so once Application.Quit has run no further line is
// consumed.
for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
    Scenes.Command(line);

public static class Scenes
{
    public static void Register()
    {
        // The array position is the build index. Application.LoadLevel(int) loads by it and
        // LoadLevel(string) finds it by these names, so reordering changes what both load.
        Host.Scenes = new (string, Action)[]
        {
            ("Splash", Splash), ("MainMenu", Menu), ("VehicleSelection", Vehicles), ("LevelSelection", Levels), ("GamePlay", GamePlay)
        };
    }

    // `wait N` lets N seconds pass; a button's method name, `drive X Z` or `crash` is followed by one frame.
    public static void Command(string line)
    {
        // A blank line leaves the verb empty and falls through to the last branch, which still
        // runs a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        // Looked up before the verb is handled. Only an active object counts, so while every car
        // is hidden, drive and crash do nothing but run the frame.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (verb == "wait")
        {
            // Needs a number after the verb. For example, wait 1 runs Math.Round(1 / 0.0625) = 16
            // frames, and wait returns without the extra frame the other commands get.
            Host.Run(Number(words[1]));
            return;
        }
        if (verb == "drive")
        {
            Rigidbody body = player?.GetComponent<Rigidbody>();
            // The jump is skipped while time is stopped, when the body is kinematic, or when any
            // of the three FreezePosition bits (2, 4, 8) is set. Y is kept, and the new X and Z
            // are world coordinates.
            if (body != null && Time.timeScale > 0 && !body.isKinematic && (body.constraints & RigidbodyConstraints.FreezePosition) == 0)
                player.transform.position = new Vector3(Number(words[1]), player.transform.position.y, Number(words[2]));
        }
        else if (verb == "crash")
        {
            player?.SendMessage("OnCollisionEnter", new Collision());
        }
        else
        {
            // Every object active at this moment gets the message, and scripts without such a
            // method ignore it. The list is copied first because a handler may create objects,
            // which adds to Host.objects.
            foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy).ToList())
                o.SendMessage(verb);
        }
        // The frame lets Update see the change and performs any scene load a script requested,
        // since Host.Load only runs at the end of a frame.
        Host.Frame();
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale; a missing or
    /// malformed number throws.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// The object gets a Transform first, then the listed components in order. An object made
    /// hidden while a scene is being built prints no hidden line.
    /// </summary>
    static GameObject Make(string name, bool shown = true, params Type[] components)
    {
        GameObject o = new GameObject(name, components);
        o.SetActive(shown);
        return o;
    }

    /// <summary>
    /// The coordinates are world coordinates: SetParent keeps the world spot, and the assignment
    /// after it is converted to an offset from the parent.
    /// </summary>
    static GameObject Place(GameObject o, GameObject parent, float x, float y, float z)
    {
        o.transform.SetParent(parent.transform);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject[] Many(int count, Func<int, GameObject> make) => Enumerable.Range(0, count).Select(make).ToArray();

    /// <summary>
    /// The object must already carry an AdManager, or the first assignment fails on null.
    /// </summary>
    static void Ads(GameObject o, GameObject panel)
    {
        AdManager ads = o.GetComponent<AdManager>();
        ads.zone = "rewardedVideo";
        ads.panel = panel;
        ads.videoFail = Make("VideoFailed", false);
    }

    static void Splash()
    {
        Make("Splash", true, typeof(SplashScript)).GetComponent<SplashScript>().Loading = Make("Loading");
    }

    static void Menu()
    {
        MainMenuScript menu = Make("MainMenu", true, typeof(AudioSource), typeof(MainMenuScript)).GetComponent<MainMenuScript>();
        menu.LoadingScreen = Make("LoadingScreen");
        menu.ExitDialog = Make("ExitDialog", false);
        menu.Sound = Make("Sound", true, typeof(Image));
        menu.SoundOn = new Sprite { name = "SoundOn" };
        menu.SoundOff = new Sprite { name = "SoundOff" };
    }

    static void Vehicles()
    {
        GameObject screen = Make("VehicleSelection", true, typeof(AudioSource), typeof(AutoSelectionScript), typeof(AdManager));
        AutoSelectionScript select = screen.GetComponent<AutoSelectionScript>();
        // One array serves both fields; only Vehicle0 starts shown.
        select.Vehicles = select.SceneObjects = Many(6, i => Make("Vehicle" + i, i == 0, typeof(RickshawRotate)));
        select.LoadingScreen = Make("LoadingScreen", false);
        select.RewardAdScreen = Make("RewardAdScreen", false);
        Ads(screen, select.RewardAdScreen);
    }

    static void Levels()
    {
        LevelSelection levels = Make("LevelSelection", true, typeof(AudioSource), typeof(LevelSelection)).GetComponent<LevelSelection>();
        // Names count from 1 while array indices count from 0, so LevelButtons[0] is LevelButton1;
        // every lock starts shown.
        levels.LevelButtons = Many(20, i => Make("LevelButton" + (i + 1), true, typeof(Button)));
        levels.Locks = Many(20, i => Make("Lock" + (i + 1)));
        levels.loadingIMG = Make("Loading", false);
    }

    // Level n starts at X = n, Z = 0 (level 1 at the cars' own spot, 0, 0); in every level, bay k lies at X = 10 (k - 1), Z = 20.
    static void GamePlay()
    {
        GameObject game = Make("GameManager", true, typeof(GameManager), typeof(AdManager));
        GameManager manager = game.GetComponent<GameManager>();
        manager.FailScreen = Make("FailScreen", false);
        manager.SuccessScreen = Make("SuccessScreen", false);
        manager.PauseScreen = Make("PauseScreen", false);
        manager.RewardAdScreen = Make("RewardAdScreen", false);
        manager.TargetPanel = Make("TargetPanel", false);
        Ads(game, manager.RewardAdScreen);
        manager.Sound = Make("Sound", true, typeof(Image));
        manager.ControlBtn = Make("ControlBtn", true, typeof(Image));
        manager.SoundOn = new Sprite { name = "SoundOn" };
        manager.SoundOff = new Sprite { name = "SoundOff" };
        manager.Steering = new Sprite { name = "Steering" };
        manager.Rightleft = new Sprite { name = "Rightleft" };
        manager.Tilt = new Sprite { name = "Tilt" };
        // Controls 0 to 4 get an Image and a Button; control 5 has only its Transform.
        manager.GameControls = Many(6, i => Make("GameControl" + i, true, i < 5 ? new[] { typeof(Image), typeof(Button) } : new Type[0]));
        GameObject[] parkingPoints = new GameObject[20];
        manager.Levels = Many(20, i =>
        {
            GameObject level = Make("Level" + (i + 1), false);
            parkingPoints[i] = Place(Make("ParkingPoints" + (i + 1)), level, 0, 0, 0);
            // Bays per level: levels 1 to 5 get one, 6 to 15 two, 16 to 20 three. For i = 7
            // (Level8) the loop runs twice.
            for (int k = 0; k < (i < 5 ? 1 : i < 15 ? 2 : 3); k++)
            {
                // Only the first bay of a level starts active; bay k + 1 sits at X = 10 k.
                GameObject bay = Place(Make("Bay" + (k + 1), k == 0, typeof(BoxCollider)), parkingPoints[i], 10 * k, 0, 20);
                bay.tag = "ParkingPoint";
                // A flat box, 3 wide and 5 deep, centred on the bay. Physics.Raycast sees it only
                // while the bay and its level are active.
                bay.GetComponent<BoxCollider>().size = new Vector3(3, 0.2f, 5);
                // The marker is given the bay's own world spot, so its offset from the bay is
                // zero.
                Place(Make("Marker" + (k + 1)), bay, 10 * k, 0, 20);
            }
            return level;
        });
        // Nineteen spots for levels 2 to 20, with LevelPosition n at X = n; level 1 has no entry
        // here.
        manager.LevelPositions = Many(19, i => Place(Make("LevelPosition" + (i + 2)), game, i + 2, 0, 0));
        manager.RccCamera = Make("RccCamera", true, typeof(AudioSource), typeof(RCCCarCamera));
        manager.RccCamera.GetComponent<RCCCarCamera>().Vehicle = Many(6, i =>
        {
            // Each car starts hidden. All six carry the Player tag, so a car is only found by tag
            // once a script shows it.
            GameObject car = Make("Car" + i, false, typeof(Rigidbody), typeof(CarCollisionManager), typeof(RCCCarControllerV2));
            car.tag = "Player";
            car.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            CarCollisionManager collisions = car.GetComponent<CarCollisionManager>();
            // All cars share the same array of the 20 ParkingPoints groups, where index i belongs
            // to level i + 1.
            collisions.ParkingPoint = parkingPoints;
            collisions.GameManagerScript = manager;
            collisions.RewardAdScreen = manager.RewardAdScreen;
            // Four corner probes, all over a 3 x 5 bay only when the car stands within half a unit of its centre.
            for (int p = 0; p < 4; p++)
                Place(Make("Probe" + p, true, typeof(RaycastDownward)), car, p % 2 * 2 - 1, 1, p / 2 * 4 - 2);
            // A hidden marker two units above the car, moving with it.
            Place(Make("Parked", false), car, 0, 2, 0);
            return car;
        });
    }
}
