/*
 * Builds every scene in code and registers them by name: "First", "Menu" and "Location 1" to
 * "Location 5", the locations all sharing one builder. Each builder adds objects with their
 * components, writes the links into private fields through Engine.Set, and writes button captions
 * with Label. The builders look up child objects by name under each added component's object right
 * after adding it (a missing one throws a NullReferenceException), and screens are added inactive,
 * so every later lookup has to include inactive objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes of the game, built in code (there are no scene files): what each holds, the links an
/// editor would set, and the labels of its buttons.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Five gives the scene names "Location 1" to "Location 5".
    /// </summary>
    public const int LocationsCount = 5;

    public static void Register()
    {
        // These names must match the strings given to LoadScene.
        Engine.RegisterScene("First", BuildFirst);
        Engine.RegisterScene("Menu", BuildMenu);
        for (int i = 1; i <= LocationsCount; i++)
        {
            Engine.RegisterScene("Location " + i, BuildLocation);
        }
    }

    private static void BuildFirst()
    {
        Add<First>("First");
        Add<SceneLoader>("SceneLoader");

        // The dialog's parts live under its root, so hiding the root hides the whole dialog; the
        // button labels are given before its Awake, which finds no text under the hidden root.
        MessageBox.OkDefaultText = "Yes";
        MessageBox.CancelDefaultText = "No";
        var messageBox = Add<MessageBox>("MessageBox");
        // Each part is found as a direct child of the box before it is moved, so the loop must
        // reparent them in one pass.
        var root = messageBox.transform.Find("_root");
        foreach (var part in new[] { "_backImage", "_panel", "_headerText", "_contentText", "_image", "_okButton", "_cancelButton", "_additionalButton" })
        {
            messageBox.transform.Find(part).SetParent(root);
        }

        Add<AudioManager>("AudioManager");
        Label(Add<Console>("Console").transform, "_openButton", "Console");
    }

    private static void BuildMenu()
    {
        Add<Menu>("Menu");

        // The main screen has no back target, so it gets no Back label, and its own back button is
        // hidden below.
        var main = AddScreen<MainScreen>(null);
        Label(main.transform, "_playButton", "Play");
        Label(main.transform, "_onlineButton", "Online");
        Label(main.transform, "_customizationButton", "Customization");
        Label(main.transform, "_optionsButton", "Options");
        Label(main.transform, "_shopButton", "Shop");
        Label(main.transform, "_dailyGoalsButton", "Daily Goals");
        Label(main.transform, "_statisticsButton", "Statistics");
        Label(main.transform, "_tutorialButton", "Tutorial");
        Label(main.transform, "_exitButton", "Exit");
        Label(main.transform, "_GPButton", "Google Play");
        Label(main.transform, "_FBButton", "Facebook");
        Label(main.transform, "_VKButton", "VK");
        main.transform.Find("_showScreenButton").gameObject.SetActive(false);

        // Each back button leads to the screen passed in: online and customization go back to
        // main, avatar back to online.
        var online = AddScreen<OnlineScreen>(main);
        Label(online.transform, "_ratingButton", "Rating");
        Label(online.transform, "_headToHeadButton", "Head To Head");
        Label(online.transform, "_partyButton", "Party");
        Label(online.transform, "_friendButton", "With Friends");

        var customization = AddScreen<CustomizationScreen>(main);
        Label(customization.transform, "_ballsButton", "Balls");
        Label(customization.transform, "_locationsButton", "Locations");
        Label(customization.transform, "_skillsButton", "Skills");
        var avatar = AddScreen<AvatarScreen>(online);
        Label(avatar.transform, "_doneButton", "Done");
        Label(online.transform, "_avatarButton", "Avatar");
        // The gender toggles are one group: turning one on turns the other off.
        var male = avatar.transform.Find("_maleToggle").GetComponent<Toggle>();
        var female = avatar.transform.Find("_femaleToggle").GetComponent<Toggle>();
        Label(avatar.transform, "_maleToggle", "Male");
        Label(avatar.transform, "_femaleToggle", "Female");
        // Turning male on sets female off, whose listener sets male on again; male is already on,
        // so the Toggle raises no further change and the pair settles.
        male.onValueChanged.AddListener(isOn => female.isOn = !isOn);
        female.onValueChanged.AddListener(isOn => male.isOn = !isOn);
        AddScreen<BallsSelectScreen>(customization);
        AddScreen<LocationsSelectScreen>(customization);
        Label(AddScreen<SkillsSelectScreen>(customization).transform, "_buyButton", "Buy");
        var dailyGoals = AddScreen<DailyGoalsScreen>(main);
        // One claim button under each of _goalsIcons0, _goalsIcons1 and _goalsIcons2; Find follows
        // the "/" path.
        for (int i = 0; i < 3; i++)
        {
            Label(dailyGoals.transform, "_goalsIcons" + i + "/_claimButton", "Claim");
        }
        AddScreen<OptionsScreen>(main);
        AddScreen<ShopScreen>(main);
        AddScreen<StatisticsScreen>(main);
        AddScreen<PlayersSearchScreen>(online);
        // Inactive objects are included because AddScreen hid every screen; this runs after all
        // screens exist so each list field gets its arrows.
        foreach (var field in UnityEngine.Object.FindObjectsOfType<ListField>(true))
        {
            Label(field.transform, "_prevButton", "<");
            Label(field.transform, "_nextButton", ">");
        }
    }

    private static void BuildLocation()
    {
        var camera = new GameObject("Main Camera");
        // The MainCamera tag is set on the new camera object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<OrthoCameraScaler>();
        camera.AddComponent<Screenshoter>();

        var game = Add<Game>("Game");
        Label(game.transform, "_gamePanel/_starButton", "Start");
        Label(game.transform, "_gamePanel/_exitButton", "Exit");
        Label(game.transform, "_skillButton", "Skill");
        Label(game.transform, "_tutorialButton", "Got it");
        Label(game.transform, "_restartButton", "Rematch");
        Label(game.transform, "_exitButton", "Exit");
        // Prefabs are kept inactive: the thrower makes its balls and aim points from them.
        foreach (var ball in game.GetComponentsInChildren<Ball>(true))
        {
            // The "Ball" tag lets the host's contact and enter commands name a ball as the other
            // collider.
            ball.gameObject.tag = "Ball";
            ball.gameObject.SetActive(false);
        }
        foreach (var point in game.GetComponentsInChildren<ParticlesRenderElement>(true))
        {
            point.gameObject.SetActive(false);
        }
        // The online players' status badges: blank placeholder art.
        foreach (var item in game.GetComponentsInChildren<ResultPlayerItem>(true))
        {
            Engine.Set(item, "_restart", new Sprite { name = "Restart" });
            Engine.Set(item, "_left", new Sprite { name = "Left" });
        }

        // Solid colliders for the hit surfaces; PreScore and Score are triggers, which Ball counts
        // only in pass order.
        foreach (var tag in new[] { "Board", "Hoop", "Net", "Ground" })
        {
            Collider(tag, false);
        }
        Collider("PreScore", true);
        Collider("Score", true);
        new GameObject("Net Cloth").AddComponent<Cloth>();

        Add<Windmill>("Windmill");
        // Its sound: a blank placeholder clip.
        Engine.Set(Add<Wave>("Wave").transform.Find("_audio").GetComponent<AudioSource>(), "_clip", new AudioClip("Wave"));
        var rotator = Add<Rotator>("Rotator");
        // Speeds from (0, 10, 0) to (0, 30, 0), so only the y value differs.
        Engine.Set(rotator, "_minSpeed", new Vector3(0, 10, 0));
        Engine.Set(rotator, "_maxSpeed", new Vector3(0, 30, 0));
        Add<BlobShadow>("BlobShadow").transform.position = new Vector3(0, 1, 0);
        BuildWayPoints();
    }

    /// <summary>
    /// Two points a walker goes between, resting a little at each.
    /// </summary>
    private static void BuildWayPoints()
    {
        var collection = new GameObject("WayPoints").AddComponent<WayPointCollection>();
        // The walker's start point is the one the editor would link: the first point of the path.
        var walker = new GameObject("Walker").AddComponent<WayPointAgent>();
        // The walker's own start point is renamed and moved under the collection, so it becomes
        // the first point of the path.
        var first = walker.transform.Find("_startPoint").GetComponent<WayPoint>();
        first.name = "Point A";
        var second = new GameObject("Point B").AddComponent<WayPoint>();
        first.transform.SetParent(collection.transform);
        second.transform.SetParent(collection.transform);
        // The points lie 10 apart on x, both at z = 3.
        first.transform.position = new Vector3(-5, 0, 3);
        second.transform.position = new Vector3(5, 0, 3);
        // Linking both ways makes a loop: A leads to B and B back to A.
        Link(first, second);
        Link(second, first);
    }

    private static void Link(WayPoint from, WayPoint to)
    {
        // Held as object and cast back only when stored, so the value each Engine.Set fills is the
        // one placed in the array.
        object path = new WayPointPath();
        Engine.Set(path, "_wayPoint", to);
        Engine.Set(path, "_outStates", new[] { "Walk" });
        object behavior = new WayPointBehavior();
        Engine.Set(behavior, "_inState", "Idle");
        // Empty arrays rather than null for the unused triggers and parameters.
        Engine.Set(behavior, "_triggers", new WayPointTrigger[0]);
        Engine.Set(behavior, "_maxStateTime", 3f);
        // Each call replaces the point's arrays, so a point takes exactly one path and one
        // behaviour.
        Engine.Set(from, "_pointPaths", new[] { (WayPointPath)path });
        Engine.Set(from, "_behaviors", new[] { (WayPointBehavior)behavior });
        Engine.Set(from, "_parameters", new WayPointParameter[0]);
    }

    private static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static T AddScreen<T>(BaseScreen back) where T : BaseScreen
    {
        // Named after its type, so host paths read like "MainScreen/_playButton".
        var screen = Add<T>(typeof(T).Name);
        screen.gameObject.SetActive(false);
        if (back != null)
        {
            Engine.Set(screen, "_screenToShow", back);
            Label(screen.transform, "_showScreenButton", "Back");
        }
        return screen;
    }

    private static void Collider(string tag, bool isTrigger)
    {
        // Each object is named like its tag, so FindCollider finds it by that tag.
        var collider = new GameObject(tag).AddComponent<BoxCollider>();
        collider.gameObject.tag = tag;
        collider.isTrigger = isTrigger;
    }

    private static void Label(Transform parent, string button, string text)
    {
        // Inactive children are searched too, since screens are built hidden; the path may pass
        // through nested objects.
        parent.Find(button).GetComponentInChildren<Text>(true).text = text;
    }
}
