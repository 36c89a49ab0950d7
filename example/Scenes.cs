// The host's scene files: builds scene 0 (menu and garage) and scene 1 (driving) from the real
// scripts, and fills every inspector field the way a scene file would: an object named after the
// field, array elements numbered from 1, with the components the scripts look up on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    // Array lengths other than the seven parts and tyre textures.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        ["CarGates"] = 6, ["Screens"] = 4, ["HighLightModButtons"] = 4, ["Levels"] = 4, ["PlayerPosition"] = 4,
        ["Destination"] = 4, ["PicKUpPoint"] = 4, ["PassengerPickUpList"] = 4, ["PassJoan"] = 4, ["GiftPackMission"] = 5,
        ["DiamondMissionList"] = 5, ["MapMarkerMissionsPoint"] = 3, ["MissionsThingsOnMap"] = 2, ["TotalMissionList"] = 3,
        ["points"] = 3, ["allRestMaterials"] = 1,
    };

    // Fields that name an object another field already names.
    static readonly Dictionary<string, string> Shared = new Dictionary<string, string>
    {
        ["TotalMoneyText"] = "TotalMoenyTExt", ["MoneyText"] = "TotalMoenyTExt", ["selectedCarMat"] = "carMat", ["vehicleRoot"] = "Car",
        ["colorPicker"] = "ColorPickerTester",
    };

    // Components that the scripts look up on objects they are given.
    static readonly Dictionary<string, Type> Parts = new Dictionary<string, Type>
    {
        ["CarGates"] = typeof(Animator), ["CoinImage"] = typeof(Animator), ["Door"] = typeof(Animator), ["PassJoan"] = typeof(Animator),
        ["MapMarkerMissionsPoint"] = typeof(MapMarker), ["MissionsThingsOnMap"] = typeof(MapMarker), ["LoadingBar"] = typeof(Image),
    };

    // GameObject fields whose objects start active; the others start hidden.
    static readonly HashSet<string> Active = new HashSet<string>
    {
        "MainPanel", "MidPanel", "CarGates", "Checkpoint", "MapMarkerMissionsPoint", "MissionsThingsOnMap", "WeatherPanel",
        "AdjustmentButton", "WatchAdButton",
    };

    /// <summary>
    /// These are the tags of the trigger objects that scene 1 adds after filling. Each such object
    /// is named and tagged with its tag and holds only a BoxCollider, so Find picks it before any
    /// same-named object.
    /// </summary>
    static readonly string[] Triggers =
    {
        "Mission", "GiftPack", "Diamond", "Passenger", "MissionsThings", "PickUpPossition", "DropPoint", "Destination", "CheckPoint",
        "Petrol", "Water", "CityThing", "GateOpen",
    };

    /// <summary>
    /// There is one object per name for the scene being built, so fields naming the same object
    /// share it; assets does the same for materials and textures.
    /// </summary>
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
    static readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

    public static void Register()
    {
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, Drive);
    }

    static void Menu()
    {
        Begin();
        Place("GameManager", typeof(GameManager));
        var ads = Place("AdsManager", typeof(AdsManager)).GetComponent<AdsManager>();
        foreach (var id in new[] { "BannerAdId", "InterstitialAdId", "RewardedVideoId", "UnityAdId" })
            typeof(AdsManager).GetField(id, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ads, "example-" + id);
        ads.Banner_Size = AdsManager.BannerSize.Smart;
        ads.Banner_Position = AdsManager.BannerAt.Bottom;
        Place("FeedbackMoreGamesGenericShareManager", typeof(FeedbackMoreGamesGenericShareManager))
            .GetComponent<FeedbackMoreGamesGenericShareManager>().FeedbackAndroidPackageName = "com.example.cardriving";
        // Components added here get Awake only after the builder returns, so MetirialPicker's
        // Awake already finds the Material that FillAll puts in carMat.
        Place("Car", typeof(MetirialPicker));
        Place("MainSceneHandler", typeof(MainSceneHandler));
        Place("MainUIManager", typeof(MainUIManager));
        Place("ColorPickerTester", typeof(ColorPickerTester));
        Place("RCC_CustomizerExample", typeof(RCC_CustomizerExample));
        Place("MainCam", typeof(Camera));
        // RotateCam carries the MainCamera tag but is hidden at the end of Menu, so Camera.main
        // finds no camera until something activates RotateCam.
        Place("RotateCam", typeof(Camera), typeof(MainMenuu)).tag = "MainCamera";
        Place("AnimatedCam", typeof(Camera), typeof(Animator));
        FillAll();
        // These objects exist only after FillAll has made them. Because RotateCam and AnimatedCam
        // are hidden before the scene wakes, their components do not get Awake yet.
        made["RotateCam"].SetActive(false);
        made["AnimatedCam"].SetActive(false);
        made["NoMoneyText"].GetComponent<Text>().enabled = false;
        made["NotEnoughMoneyText"].GetComponent<Text>().enabled = false;
    }

    static void Drive()
    {
        Begin();
        Place("PlayHandler", typeof(PlayHandler));
        Place("PlayerCar", typeof(ScoreCollector), typeof(Rigidbody), typeof(RCC_CarControllerV3), typeof(BoxCollider)).tag = "Player";
        Place("RCC_CustomizerExample", typeof(RCC_CustomizerExample));
        Place("Human", typeof(passengerPickUp), typeof(OnPasengerCollision), typeof(Patrol), typeof(NavMeshAgent), typeof(Animator),
            typeof(BoxCollider)).tag = "Human";
        Place("Walker", typeof(Patrol), typeof(NavMeshAgent));
        Place("Crossing", typeof(CSignalController));
        Place("Obstacle", typeof(CollisionDetection), typeof(MeshCollider), typeof(MapMarker));
        FillAll();
        made["Human"].GetComponent<Patrol>().enabled = false;
        foreach (var tag in Triggers)
            new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
    }

    /// <summary>The object a command names: one tagged with its name first, as the triggers are.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name && o.tag == name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);

    static void Begin()
    {
        // Clearing both maps makes a reload build fresh objects. A kept object from the earlier
        // scene is not reused, so a new object with the same name may sit beside it.
        made.Clear();
        assets.Clear();
    }

    static GameObject Place(string name, params Type[] components)
    {
        var go = Obj(name, true);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>The field an object is named after: "CarGates3" comes from CarGates.</summary>
    static string FieldOf(string name) => new string(name.TakeWhile(char.IsLetter).ToArray());

    /// <summary>
    /// Objects are laid out 10 apart, ten to a row, by how many already exist: with 23 made, the
    /// next one lands at (30, 0, 20).
    /// </summary>
    static Vector3 Spot() => new Vector3(10 * (made.Count % 10), 0, 10 * (made.Count / 10));

    static GameObject Obj(string name, bool active)
    {
        // A name that is already made returns the existing object unchanged, so the first request
        // decides whether it starts active and which Parts component it gets.
        if (!made.TryGetValue(name, out var go))
        {
            go = new GameObject(name);
            go.transform.position = Spot();
            made[name] = go;
            go.SetActive(active);
            // FieldOf maps an element name back to its field: CarGates3 gets an Animator, and
            // MapMarkerMissionsPoint2 gets a MapMarker.
            if (Parts.TryGetValue(FieldOf(name), out var part)) go.AddComponent(part);
        }
        return go;
    }

    /// <summary>Fills the empty reference fields of every script until no new object needs any.</summary>
    static void FillAll()
    {
        var done = new HashSet<Component>();
        // Filling can create objects whose new scripts have fields of their own, so passes repeat
        // until a pass finds no unfilled component; done keeps a component from being filled
        // twice.
        for (var next = Pending(done); next.Count > 0; next = Pending(done))
            foreach (var component in next)
            {
                done.Add(component);
                // The loop climbs the base classes up to MonoBehaviour, because DeclaredOnly lists
                // only each class's own fields.
                for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                            field.SetValue(component, Make(field.FieldType, field.Name));
            }
    }

    static List<MonoBehaviour> Pending(HashSet<Component> done) =>
        made.Values.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(c => !done.Contains(c)).ToList();

    static object Make(Type type, string name)
    {
        // A name in Shared is swapped for the other field's name first, so MoneyText and
        // TotalMoneyText both get the object named TotalMoenyTExt.
        if (Shared.TryGetValue(name, out var shared)) name = shared;
        if (type.IsArray)
        {
            // An array takes its length from Lengths, or 7 otherwise, and its elements are
            // numbered from 1: CarGates gives CarGates1 to CarGates6.
            var array = Array.CreateInstance(type.GetElementType(), Lengths.TryGetValue(name, out int n) ? n : 7);
            for (int i = 0; i < array.Length; i++) array.SetValue(Make(type.GetElementType(), name + (i + 1)), i);
            return array;
        }
        if (type == typeof(GameObject))
            return Obj(name, Active.Contains(FieldOf(name)));
        if (typeof(Component).IsAssignableFrom(type))
        {
            // A component field reuses a component of that type already on the named object, from
            // Place or Parts, and adds one otherwise.
            var go = Obj(name, true);
            var component = go.GetComponent(type);
            // A Button object gets three children only the first time: Select and Price each with
            // a Text, and Outline with none. These children are not in made, so they stay at the
            // origin and are never filled.
            if (component == null && type == typeof(Button))
                foreach (var child in new[] { "Select", "Price", "Outline" })
                {
                    var part = new GameObject(child);
                    part.transform.parent = go.transform;
                    if (child != "Outline") part.AddComponent<Text>();
                }
            return component ?? go.AddComponent(type);
        }
        if (type == typeof(Material) || type == typeof(Texture))
        {
            // Materials and textures are also shared by name, so carMat and selectedCarMat are one
            // Material, and a colour set through either shows in both.
            if (!assets.TryGetValue(name, out var asset))
                assets[name] = asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        return null;
    }
}
