// The level as a Unity scene and its prefabs would hold it, built for the stand-in engine (see README).
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Level
{
    /// <summary>
    /// Name under which Start registers Build in Host.Scenes and which Host.Reset makes the active
    /// scene; Program reports every loaded scene except this one.
    /// </summary>
    public const string Scene = "Level";
    /// <summary>
    /// Layer numbers named in BuildPrefabs through LayerMask.SetLayerName; each hero template is
    /// placed on PlayerLayer.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9;

    /// <summary>
    /// Templates made once by BuildPrefabs: assets is the inactive root that holds them, and
    /// playerPrefab is the Player object under it that every GameManager gets.
    /// </summary>
    static GameObject assets, playerPrefab;

    /// <summary>Empties the engine and loads the level, as the player does when the game starts it.</summary>
    public static void Start()
    {
        // Reset clears Host.Scenes along with everything else, so the builder must be registered
        // after it.
        Host.Reset(Scene);
        Host.Scenes[Scene] = Build;
        // Reset leaves the host loading, so what this first Build makes is awoken together on the
        // next Host.Frame; later loads of the scene run Build from LoadNow through Host.Scenes.
        Build();
    }

    /// <summary>The level scene: rebuilt by the host each time the game loads it again.</summary>
    public static void Build()
    {
        Manager();

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 3, -15);
        camera.AddComponent<Camera>();
        camera.AddComponent<ScreenTransitionImageEffect>();
        var follow = camera.AddComponent<CameraController>();
        follow.height = 2; follow.heightSpeed = 18; follow.depth = 15; follow.TopSize = 0.5f;
        follow.boxLeftSize = 2; follow.boxRightSize = 2; follow.lookSpeed = 5;

        new GameObject("SpawnerInit") { tag = "SpawnerInit" }.transform.position = new Vector3(0, 0.5f, 0);
        var floor = new GameObject("Floor");
        // A centre at y -0.5 with height 1 puts the top face at y 0, over x from -100 to 100 and z
        // from -5 to 5; SpawnerInit at y 0.5 sits just above it.
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.AddComponent<BoxCollider>().size = new Vector3(200, 1, 10);

        var canvas = new GameObject("Canvas") { tag = "MainCanvas" };
        canvas.AddComponent<Canvas>();
        Child(canvas, "LifeBar").AddComponent<Slider>();
        Child(canvas, "Lives", "Lives").AddComponent<TextMeshProUGUI>();
        Child(canvas, "Coletables", "Coletables").AddComponent<TextMeshProUGUI>();
        Child(canvas, "Icn_Ada", "Icn_Ada");
        Child(canvas, "Icn_B316", "Icn_B316");

        Add<SceneInfo>("SceneInfo").sceneType = 1;
    }

    /// <summary>The GameManager prefab, which the menu and the level both hold: the UIManager rides on it, with the
    /// Libras panel as its child, so both are kept across loads with it.</summary>
    public static GameManager Manager()
    {
        // BuildPrefabs runs only while assets does not test as a live object, so later loads reuse
        // the same templates.
        if (!assets) BuildPrefabs();
        var manager = Add<GameManager>("GameManager", "GameManager");
        // The template is active itself but sits under the inactive Assets root, so it never
        // wakes; Host.Clone copies activeSelf only, so a clone without a parent comes out active.
        manager.playerPrefab = playerPrefab;
        manager.gameObject.AddComponent<UIManager>();
        var panel = Child(manager.gameObject, "LibrasPanel", "LibrasPanel");
        panel.AddComponent<VideoPlayer>();
        panel.AddComponent<StreamVideo>().image = panel.AddComponent<RawImage>();
        return manager;
    }

    static void BuildPrefabs()
    {
        LayerMask.SetLayerName(PlayerLayer, "Player");
        LayerMask.SetLayerName(EnemyLayer, "Enemy");
        assets = new GameObject("Assets");
        // Inactive, so nothing under it is awoken or given frames; it is kept across scene loads,
        // which destroy the other root objects.
        assets.SetActive(false);
        Object.DontDestroyOnLoad(assets);

        var label = Child(assets, "CoordinatesLabel");
        label.AddComponent<RectTransform>();
        label.AddComponent<Text>();

        var bullet = Child(assets, "Bullet");
        // Kinematic, with a trigger sphere of radius 0.2: physics does not move it, and it reports
        // overlaps instead of colliding.
        bullet.AddComponent<Rigidbody>().isKinematic = true;
        var bulletCollider = bullet.AddComponent<SphereCollider>();
        bulletCollider.radius = 0.2f;
        bulletCollider.isTrigger = true;
        bullet.AddComponent<Bullet>();

        var ada = Hero<AdaController>("Ada", label, "Ada_Shoot");
        ada.bullet = bullet;
        ada.bulletPosit1 = Child(ada.gameObject, "Muzzle1", null, new Vector3(0, 1.2f, 0.6f));
        ada.bulletPosit2 = Child(ada.gameObject, "Muzzle2", null, new Vector3(0, 1.0f, 0.6f));
        ada.lookTime = 0.5f;

        var nature = Hero<NatureController>("Nature", label, "PunchLayer");
        var punchBox = Child(nature.gameObject, "NaturePunch", null, new Vector3(0, 1, 1));
        // The scale, not a collider size, sets the punch area, centred one unit ahead at height 1.
        punchBox.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        punchBox.AddComponent<BoxCollider>();
        nature.punch = punchBox.AddComponent<NaturePunch>();
        nature.punch.nature = nature.transform;
        // ~0 sets every bit, so the mask takes in every layer.
        nature.punch.m_LayerMask = ~0;
        nature.punchWait = 0.2f;
        nature.glideTime = 1;

        playerPrefab = Child(assets, "Player");
        var player = playerPrefab.AddComponent<PlayerManager>();
        player.adaPref = ada.gameObject;
        player.naturePref = nature.gameObject;
        player.maxFakeHealth = 3;
        player.pickUpThreshold = 10;
        playerPrefab.AddComponent<PlayerUI>();
    }

    static T Hero<T>(string name, GameObject label, string animatorLayer) where T : PlayerController
    {
        var hero = Child(assets, name, "Player");
        hero.layer = PlayerLayer;
        hero.AddComponent<Rigidbody>();
        var body = hero.AddComponent<CapsuleCollider>();
        // Centre 1 and height 2 span y 0 to 2 above the hero's origin, so the origin is at the
        // feet; radius 0.5 gives a body one unit wide.
        body.center = new Vector3(0, 1, 0);
        body.radius = 0.5f;
        body.height = 2;
        hero.AddComponent<Animator>().AddLayer(animatorLayer);
        hero.AddComponent<MeshRenderer>();
        // A trigger child: AdaBoots and AdaWeapon know the hero by its collider's parent tagged "Player".
        var sensor = Child(hero, "Sensor").AddComponent<BoxCollider>();
        sensor.isTrigger = true;
        sensor.center = body.center;
        var controller = hero.AddComponent<T>();
        controller.speed = 6;
        hero.AddComponent<PlaneItem>();
        controller.trace = Child(hero, "Trace");
        controller.trace.AddComponent<TrailRenderer>();
        var coordinates = Child(hero, "ClampCoordinates");
        controller.coordinates = coordinates.AddComponent<ClampCoordinates>();
        Set(controller.coordinates, "coordinatesText", label);
        return controller;
    }

    /// <summary>A private [SerializeField] set as the scene file sets it.</summary>
    public static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

    /// <summary>The field of that name, declared on the type or one of its base types.</summary>
    public static System.Reflection.FieldInfo Field(System.Type type, string name)
    {
        // Walks up the base types one level at a time, because with DeclaredOnly each lookup sees
        // only that level's fields; the nearest declaration wins, so a derived field hides a base
        // field of the same name.
        for (System.Type t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new System.MissingFieldException(type.Name, name);
    }

    public static T Add<T>(string name, string tag = null) where T : Component
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        return go.AddComponent<T>();
    }

    public static GameObject Child(GameObject parent, string name, string tag = null, Vector3 localPosition = default)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // worldPositionStays false keeps the local values, so localPosition below is measured from
        // the parent; the default gives (0, 0, 0).
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        return go;
    }
}
