/*
 * Builds both scenes in code. Each builder makes a camera and the scene's objects and views, fills
 * their serialized private fields through Host.Set by field name, and ends with a SceneContext
 * whose installer receives those objects. Map builds the five location views, the camera, event
 * and reward panels, and the hidden windows for MapInstaller. Game builds the player with its
 * movement, harvest and pickup components, plus four tagged resources, for GameInstaller. The
 * names passed to Host.Set must match the fields the receiving components declare.
 */
using System.Linq;
using Survival.Components;
using Survival.Controllers;
using Survival.Harvest;
using Survival.Installers;
using Survival.Map;
using Survival.Views;
using Survival.Views.UIPanels;
using Survival.Widgets.UI.Button;
using Survival.Windows;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// What Unity's scene and prefab files would hold, built on the stand-in engine and registered with
/// its scene manager. Cameras map one screen pixel to one world unit.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are what SceneManager.LoadScene receives.
    /// </summary>
    public static void Register()
    {
        Host.Register("Map", Map);
        Host.Register("Game", Game);
    }

    /// <summary>
    /// The locations stand 100 units apart from House at x = -200; the windows start hidden.
    /// </summary>
    static void Map()
    {
        MainCamera("Camera", new Vector3(0, 0, -50)).AddComponent<WorldButtonCaster>();
        var map = new GameObject("Map").transform;
        // Each object is named by its uid, which MapInstaller uses as the binding id for its
        // LocationView; for i = 0 to 4, x runs -200, -100, 0, 100, 200.
        var locations = new[] { "House", "Raft", "BoatIsland", "Islands", "Temple" }.Select((uid, i) =>
        {
            var location = new GameObject(uid);
            location.transform.position = new Vector3(i * 100 - 200, 0, 0);
            // The collider is what WorldButtonCaster's raycast hits; with radius 30, neighbours
            // 100 apart do not overlap.
            location.AddComponent<SphereCollider>().radius = 30;
            var view = location.AddComponent<LocationView>();
            var state = Child(uid + "State", location.transform);
            // The state child starts hidden; LocationView.SetState toggles it.
            state.SetActive(false);
            Host.Set(view, ("_state", state));
            return view;
        }).ToArray();

        var canvas = new GameObject("Canvas").transform;
        var cameraPanel = Child("CameraPanel", canvas).AddComponent<CameraPanel>();
        // The ScrollRect sits on the panel's own object; CameraPanel only flips its enabled flag.
        Host.Set(cameraPanel, ("_zoomOut", Ui<Button>("ZoomOut", cameraPanel.transform)),
            ("_scroll", cameraPanel.gameObject.AddComponent<ScrollRect>()));

        var eventPanel = Child("EventPanel", canvas).AddComponent<EventPanel>();
        // The loop yields the fields _name, _description, _price and _dublon that EventPanel
        // declares, on objects named EventName, EventDescription and so on.
        foreach (var field in new[] { "Name", "Description", "Price", "Dublon" })
            Host.Set(eventPanel, ("_" + field.ToLower(), Ui<TextMeshProUGUI>("Event" + field, eventPanel.transform)));
        Host.Set(eventPanel, ("_start", Ui<Button>("Start", eventPanel.transform)),
            ("_reward", Ui<Button>("Reward", eventPanel.transform)));

        // Windows is only the parent that WindowsController attaches opened windows to; the window
        // views start under Canvas and are moved there when shown.
        var windows = Child("Windows", canvas).transform;
        var rewardView = Window<UIRewardView>("RewardWindow", canvas);
        // Three icon and amount slots; UIRewardView.SetReward indexes the arrays directly, so
        // valid indexes are 0 to 2.
        Host.Set(rewardView,
            ("_icons", Enumerable.Range(0, 3).Select(i => Ui<Image>("Icon" + i, rewardView.transform)).ToArray()),
            ("_amounts", Enumerable.Range(0, 3).Select(i => Ui<TextMeshProUGUI>("Amount" + i, rewardView.transform)).ToArray()),
            ("_dublon", Ui<TextMeshProUGUI>("RewardDublon", rewardView.transform)),
            ("_take", Ui<Button>("Take", rewardView.transform)),
            ("_double", Ui<Button>("Double", rewardView.transform)));
        // Its button is named Close, the name Program presses.
        var announceView = Window<UpdatesAnnounceView>("AnnounceWindow", canvas);
        Host.Set(announceView, ("_close", Ui<Button>("Close", announceView.transform)));

        // Adding the installer to the context's Installers list is what makes its InstallBindings
        // run for this scene.
        var installer = Context().gameObject.AddComponent<MapInstaller>();
        // The two timelines are named ZoomIn and ZoomOut and each lasts 1; MapInstaller binds the
        // array as a whole.
        Host.Set(installer, ("_map", map), ("_windows", windows), ("_locations", locations),
            ("_cameraPanel", cameraPanel),
            ("_director", new GameObject("Director").AddComponent<PlayableDirector>()),
            ("_timelines", new[] { new TimelineAsset { name = "ZoomIn", duration = 1 }, new TimelineAsset { name = "ZoomOut", duration = 1 } }),
            ("_dummy", new GameObject("Dummy").AddComponent<Dummy>()), ("_eventPanel", eventPanel),
            ("_rewardView", rewardView), ("_announceView", announceView),
            ("_splashView", Window<SplashGameView>("SplashWindow", canvas)));
        installer.GetComponent<SceneContext>().Installers.Add(installer);
    }

    static void Game()
    {
        // Game adds no WorldButtonCaster, so clicks here reach no world button.
        MainCamera("Camera", new Vector3(0, 0, -2));

        var player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        var movement = player.AddComponent<MovementController>();
        var harvester = player.AddComponent<ResourceHarvester>();
        // The tag must equal the one Resource gives each resource; the harvest range runs from 2
        // to 20.
        Host.Set(harvester, ("_resourceTag", "Resources"), ("_minDistanse", 2f), ("_maxDistanse", 20f),
            ("_frequence", 0.5f), ("_markPrefab", Marker()));
        player.AddComponent<PickupController>();

        // From the origin, where the player object starts: Tree is 5 away, Rock about 11.7, Bush
        // 1.5 and Driftwood 30, measured against the harvester's 2 to 20.
        Resource("Tree", "Wood", new Vector3(3, 0, 4));
        Resource("Rock", "Stone", new Vector3(6, 0, 10));
        Resource("Bush", "Wood", new Vector3(-1.5f, 0, 0));
        Resource("Driftwood", "Wood", new Vector3(0, 0, 30));

        var installer = Context().gameObject.AddComponent<GameInstaller>();
        Host.Set(installer, ("_movementController", movement));
        installer.GetComponent<SceneContext>().Installers.Add(installer);
    }

    /// <summary>
    /// The marker prefab: its first child holds the icon, the neon and the hand.
    /// </summary>
    static GameObject Marker()
    {
        var marker = new GameObject("Marker");
        marker.AddComponent<Animator>();
        var view = marker.AddComponent<ResourceMarker>();
        var holder = Child("Holder", marker.transform).transform;
        var icon = Child("Icon", holder);
        icon.AddComponent<SpriteRenderer>();
        Host.Set(view, ("_icon", icon), ("_neon", Child("Neon", holder)), ("_hand", Child("Hand", holder)));
        return Host.Prefab(marker);
    }

    static void Resource(string name, string item, Vector3 position)
    {
        // The PickableComponent uid is an item uid, Wood or Stone here; anything that looks it up
        // with Items.Get needs it in Items.json.
        var resource = new GameObject(name) { tag = "Resources" };
        resource.transform.position = position;
        resource.AddComponent<SphereCollider>();
        Host.Set(resource.AddComponent<PickableComponent>(), ("_uid", item));
    }

    static GameObject MainCamera(string name, Vector3 position)
    {
        var camera = new GameObject(name) { tag = "MainCamera" };
        camera.transform.position = position;
        camera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
        return camera;
    }

    static GameObject Child(string name, Transform parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    static T Ui<T>(string name, Transform parent) where T : Component, new() => Child(name, parent).AddComponent<T>();

    static T Window<T>(string name, Transform parent) where T : Component, new()
    {
        var window = Ui<T>(name, parent);
        // Windows start inactive; AbstractView.Attach reactivates them when they open.
        window.gameObject.SetActive(false);
        return window;
    }

    static SceneContext Context() => new GameObject("SceneContext").AddComponent<SceneContext>();
}
