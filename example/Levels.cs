// The host's part: builds each level's objects as the game's Unity scenes hold them, with blank placeholder art.
using MISANOR.OneClickCarCreator;
using UnityEngine;
using UnityEngine.UI;
using ZENVOVIK;

/// <summary>
/// Build chooses what to build by level index: 0 boot, 1 title, 2 input and difficulty, 3 garage, 4
/// track selection, and every other index, negatives included, builds the one race track; Program
/// sets it as Application.levelBuilder, so later level loads come back here.
/// </summary>
public static class Levels
{
    /// <summary>
    /// The garage and the track each get this many cars, Car_0 to Car_2, and the garage's price
    /// text holds one line per car.
    /// </summary>
    public const int CAR_COUNT = 3;
    /// <summary>
    /// OnCircuit treats this count as one full turn, so wayPoint 12 lands back on wayPoint 0.
    /// </summary>
    public const int WAY_POINT_COUNT = 12;
    /// <summary>
    /// Radius in world units of the circle the waypoints lie on; the starting grid, cash givers,
    /// lights and audience are placed relative to it.
    /// </summary>
    public const float CIRCUIT_RADIUS = 60f;

    public static void Build(int level)
    {
        switch (level)
        {
            case 0: Boot(); break;
            // The title level holds only the back and continue buttons under a Canvas.
            case 1: Buttons(Node("Canvas").transform); break;
            case 2: InputAndDifficulty(); break;
            case 3: Garage(); break;
            case 4: TrackSelection(); break;
            default: Track(); break;
        }
    }

    // A point of the circuit, a twelfth of the circle a waypoint, at the given distance from its middle.
    public static Vector3 OnCircuit(float wayPoint, float radius = CIRCUIT_RADIUS)
    {
        // Angles start on +z and turn toward +x: wayPoint 3 gives π/2 and the point (60, 0, 0),
        // wayPoint 0 gives (0, 0, 60), and fractions such as 1.5 fall between waypoints.
        float angle = wayPoint * 2f * (float)System.Math.PI / WAY_POINT_COUNT;
        return new Vector3(radius * (float)System.Math.Sin(angle), 0f, radius * (float)System.Math.Cos(angle));
    }

    static GameObject Node(string name, Transform parent = null, Vector3 position = default)
    {
        GameObject node = new GameObject(name);
        // The parent is set before localPosition, so the position is relative to the parent; with
        // no parent it is a world position.
        node.transform.parent = parent;
        node.transform.localPosition = position;
        return node;
    }

    /// <summary>
    /// Each call makes a new named object for the component, so every component here gets its own
    /// object.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component, new()
    {
        return Node(name, parent, position).AddComponent<T>();
    }

    static void Image(string name, Transform parent)
    {
        // The Image and CartoonImage2D share one object, which lets CartoonImage2D find the Image
        // to fade.
        Add<Image>(name, parent).gameObject.AddComponent<CartoonImage2D>();
    }

    static void Scores(Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            // Each score is a Text that CartoonScoreBoard2D writes into; Program reads these Texts
            // back by object name.
            Add<Text>(name, parent).gameObject.AddComponent<CartoonScoreBoard2D>();
        }
    }

    static void Buttons(Transform parent)
    {
        Add<BackButton>("BackButton", parent);
        Add<ContinueButton>("ContinueButton", parent);
    }

    static T Selection<T>(Transform parent) where T : MonoBehaviour, new()
    {
        // The manager's object is named after its type, such as "InputSelectionManager", and gets
        // a child AudioSource named sound_selectionChange.
        T manager = Add<T>(typeof(T).Name, parent);
        Add<AudioSource>("sound_selectionChange", manager.transform);
        return manager;
    }

    static void Boot()
    {
        GameObject connector = Node("SceneConnector");
        connector.AddComponent<AudioSource>();
        // Program waits until no LoadingBG object can be found before it plays a menu level.
        Image("LoadingBG", connector.transform);
        connector.AddComponent<SceneConnector>();
    }

    static void InputAndDifficulty()
    {
        Transform canvas = Node("Canvas").transform;
        Buttons(canvas);
        Selection<InputSelectionManager>(canvas);
        Selection<DifficultySelectionManager>(canvas);
    }

    static void Garage()
    {
        // All garage cars stand at the origin, and no WayPoints object exists here, so
        // CarManager's waypoint list stays empty and CarAIControl holds each car still with
        // Move(0, 0).
        for (int index = 0; index < CAR_COUNT; index++)
        {
            Car(index, Vector3.zero);
        }
        CarManagerExtended manager = Add<CarManagerExtended>("CarManager");
        manager.showMode = true;
        // LockedObject puts this material on every renderer of an object it marks as locked.
        manager.LockedObjectMaterial = new Material { name = "Locked" };
        // Three lines, one for each of the CAR_COUNT cars.
        manager.priceTextFile = new TextAsset("0\n500\n1500");
        Transform canvas = Node("Canvas").transform;
        Buttons(canvas);
        Selection<CarSelectionManager>(canvas);
        // The camera is a child of GaragePivot, 6 units behind it and 2 above.
        GameObject camera = Node("GarageCamera", Node("GaragePivot").transform, new Vector3(0f, 2f, -6f));
        camera.AddComponent<Camera>();
        camera.AddComponent<GarageCamera>().animationSpline = true;
    }

    static void TrackSelection()
    {
        Transform canvas = Node("Canvas").transform;
        // Unlike Buttons, only the back button sits on the canvas here; the continue button goes
        // under the HUD.
        Add<BackButton>("BackButton", canvas);
        SceneSelectionManager manager = Selection<SceneSelectionManager>(canvas);
        // Two selectable tracks, held as sprites named Track_0 and Track_1.
        manager.selectableSceneList.Add(new Sprite { name = "Track_0" });
        manager.selectableSceneList.Add(new Sprite { name = "Track_1" });
        Transform hud = Add<SceneSelectionHud>("SceneSelectionHud", canvas).transform;
        Image("ActualSelectedScene", hud);
        Add<ContinueButton>("ContinueButton", hud);
        Node("LockedTrack", hud);
        Node("FacebookButton", hud);
    }

    static void Car(int index, Vector3 position)
    {
        GameObject car = Node("Car_" + index, null, position);
        // A 90 degree turn about y points each car along +x, so from the grid it faces WayPoint_0
        // at (0, 0, 60), ten units ahead.
        car.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        car.AddComponent<Rigidbody>();
        // This collider is what the cash givers' triggers meet; GetParentCarController walks up
        // from it to this car's CarController.
        car.AddComponent<SphereCollider>().radius = 1f;
        car.AddComponent<CarAIControl>();
        car.AddComponent<CarStats>();
        Node("CameraFocusPoint", car.transform);
        Add<Light>("HeadLight", car.transform);
        Add<MeshRenderer>("Body", car.transform).material = new Material { name = "Paint_" + index };
        // CarController is added last, after the parts it sits beside already exist, and gets the
        // car's index.
        car.AddComponent<CarController>().index = index;
    }

    static void Track()
    {
        // Waypoints become children of WayPoints in order, and CarManager reads them in that child
        // order.
        Transform wayPoints = Node("WayPoints").transform;
        for (int wayPoint = 0; wayPoint < WAY_POINT_COUNT; wayPoint++)
        {
            Node("WayPoint_" + wayPoint, wayPoints, OnCircuit(wayPoint));
        }
        for (int index = 0; index < CAR_COUNT; index++)
        {
            // Grid slots at x = -10: index 0, 1 and 2 give z = 57, 60 and 63.
            Car(index, new Vector3(-10f, 0f, CIRCUIT_RADIUS + 3f * (index - 1)));
        }
        // This has to come after the WayPoints object exists, because CarManager.Awake looks that
        // object up by name and reads its children.
        CarManagerExtended manager = Add<CarManagerExtended>("CarManager");
        manager.objectNamerFont = new Font();
        manager.objectNamerFontMaterial = new Material();
        // The race lasts two laps.
        Add<GenericCircuitConfigurator>("CircuitConfigurator").lapNumber = 2;
        Hud();
        GameObject camera = Node("RaceCamera", null, new Vector3(-20f, 3f, CIRCUIT_RADIUS));
        camera.AddComponent<Camera>();
        // The Blur component is present but starts disabled.
        camera.AddComponent<Blur>().enabled = false;
        camera.AddComponent<RaceCamera>();
        for (int cashGiver = 0; cashGiver < 3; cashGiver++)
        {
            // The three cash givers sit on the racing line at wayPoint positions 2, 6 and 10, each
            // with a trigger radius of 4.
            SphereCollider trigger = Add<SphereCollider>("CashGiver_" + cashGiver, null, OnCircuit(4 * cashGiver + 2));
            trigger.isTrigger = true;
            trigger.radius = 4f;
            trigger.gameObject.AddComponent<CashGiver>();
        }
        // The audience stands at wayPoint 1.5, eight units outside the circuit.
        Audience(OnCircuit(1.5f, CIRCUIT_RADIUS + 8f));
        Add<Light>("BlinkingLight", null, OnCircuit(0f, CIRCUIT_RADIUS + 6f)).gameObject.AddComponent<LightBlinking>();
        // The two blinking lights sit level with WayPoint_0, six units outside and six units
        // inside the circuit, and the inner one is inverse.
        Add<Light>("BlinkingLightInverse", null, OnCircuit(0f, CIRCUIT_RADIUS - 6f)).gameObject.AddComponent<LightBlinking>().inverse = true;
        // The water lies one unit below the plane of the track.
        Add<WaterBase>("Water", null, new Vector3(0f, -1f, 0f)).gameObject.AddComponent<GerstnerDisplace>();
    }

    static void Hud()
    {
        Transform hud = Node("InGameHud").transform;
        Transform inGame = Node("InGameContainer", hud).transform;
        // These seven names are the ones Program reads as HUD_TEXTS.
        Scores(Node("ScoresContainer", inGame).transform, "ActualLapsScore", "ActualCarSpeed", "ActualCarPositionScore", "ActualDistanceToNextTarget", "ActualDamageLevel", "ActualEarnedCash", "WrongWay");
        foreach (string name in new[] { "StartIndicator_0 ", "StartIndicator_1", "StartIndicator_2", "StartIndicator_3" })
        {
            Image(name, inGame);
        }
        foreach (string name in new[] { "sound_go", "sound_1", "sound_2", "sound_3" })
        {
            Add<AudioSource>(name, inGame);
        }
        Image("PauseBG", hud);
        Image("RaceOverBG", hud);
        Scores(hud, "RaceOverRacePosition", "RaceOverActualCash", "RaceOverTotalCash");
        Add<AudioSource>("sound_raceOver", hud);
        Buttons(hud);
        Node("InputButtons", hud);
        Node("SteeringButtons", hud);
        Node("ExtraButtons", hud);
        // The HUD manager is added after every HUD child it sits over has been built.
        hud.gameObject.AddComponent<InGameHudManagerExtended>();
    }

    // Prefabs are kept under an inactive object, as assets are.
    static void Audience(Vector3 position)
    {
        Transform prefabs = Node("Prefabs").transform;
        // The parent object is switched off, so the prefabs below it stay inactive in the scene.
        prefabs.gameObject.SetActive(false);
        GameObject meatPiece = Node("MeatPiece", prefabs);
        meatPiece.AddComponent<Rigidbody>();
        meatPiece.AddComponent<MeatPiece>();
        GameObject audience = Node("KillableAudience", null, position);
        foreach (string part in new[] { "Audience", "Bip008", "Shadow" })
        {
            Node(part, audience.transform);
        }
        audience.AddComponent<Animation>();
        audience.AddComponent<AudioSource>();
        SphereCollider trigger = audience.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 1f;
        KillableAudience killableAudience = audience.AddComponent<KillableAudience>();
        killableAudience.MeatPiecePrefab = meatPiece;
        // The blood prefab is also kept under the inactive Prefabs object.
        killableAudience.BloodPrefab = Node("Blood", prefabs);
        killableAudience.screamList.Add(new AudioClip());
    }
}
