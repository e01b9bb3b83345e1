/*
 * Builds in code the object trees that the game's scenes hold, and gives tests and the example a
 * way to press, click and drag at an object's world position. Obj is the base that every other
 * builder uses. Box adds a collider, so that Engine.Press can hit the object. Button and Tool then
 * set up, on top of a Box, the scene object their press or touch is sent to. BuildMenu, BuildMap
 * and BuildCheckUp wire whole scenes into the scripts' public fields and return the script the
 * caller drives. Scripts added here get Awake, OnEnable and Start only on the next Engine.Frame,
 * so a scene must be fully built before the first frame runs.
 */
using UnityEngine;

/// <summary>
/// The part a scene file would do: creates the objects that the scripts use, adds the scripts and
/// sets their public fields. The start and the tests build the menu, the map and the check-up here.
/// </summary>
public static class Scenes
{
    public static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // x and y are world coordinates even under a parent, because Transform.parent keeps the
        // world position. For example, Subtitle at (0, -3) under Intro at (0, -2) gets
        // localPosition (0, -1). z is always 0.
        go.transform.position = new Vector3(x, y, 0);
        // Deactivating here, before any script has had Awake, sends no OnDisable, since
        // Engine.Running only lists awoken behaviours.
        go.SetActive(active);
        return go;
    }

    /// <summary>Drags a tool from where it stands to the target's place, and lets it go.</summary>
    public static void Drag(GameObject tool, GameObject target)
    {
        // Both points are read when the call is made. The press only catches the tool if it has an
        // enabled collider under its own position. Example: Cloth at (3, -3) dragged to a pointer
        // at (0, 1) covers a distance of 5, which is 50 move frames at 0.1 a frame, plus one frame
        // after the press and one after the release.
        Vector3 from = tool.transform.position, to = target.transform.position;
        Engine.Drag(from.x, from.y, to.x, to.y);
    }

    public static void Click(GameObject button)
    {
        // The press goes to an overlapping active collider, whichever it is. Every object here has
        // z 0, and OrderBy is stable, so the earliest-created object under the point wins.
        Engine.Click(button.transform.position.x, button.transform.position.y);
    }

    /// <summary>An object with a collider, which the mouse and the tools' bounds can touch.</summary>
    public static GameObject Box(string name, float x, float y, GameObject parent = null, bool active = true, bool colliderOn = true)
    {
        GameObject go = Obj(name, x, y, parent, active);
        // With colliderOn false the collider still exists but Press ignores it until a script
        // enables it, as with the picker in BuildCheckUp. Its size is 1 by 1, times the lossy
        // scale.
        go.AddComponent<BoxCollider>().enabled = colliderOn;
        return go;
    }

    public static GameObject Button(string name, float x, float y, GameObject target, string message, GameObject parent = null, bool buttonOn = true)
    {
        GameObject go = Box(name, x, y, parent);
        tk2dButton button = go.AddComponent<tk2dButton>();
        button.targetObject = target;
        button.messageName = message;
        // With buttonOn false the collider stays on, so a press still lands on this object. Only
        // the tk2dButton script is off, and Engine.Mouse skips disabled scripts.
        button.enabled = buttonOn;
        return go;
    }

    public static T Add<T>(GameObject go, bool enabled = true) where T : MonoBehaviour, new()
    {
        T script = go.AddComponent<T>();
        // Setting enabled before the first frame means a script added disabled still gets Awake,
        // but gets no OnEnable or Start until something enables it.
        script.enabled = enabled;
        return script;
    }

    /// <summary>A drag tool of the heart scenes, sending its press and touch to the scene.</summary>
    public static DragAndColide Tool(string name, float x, float y, GameObject parent, GameObject scene, string onClick, GameObject pointer, string onTouch)
    {
        // The tool is built on a Box so that it can be pressed. The scene object receives the
        // named press and touch messages, and the pointer is the object it must reach.
        DragAndColide tool = Add<DragAndColide>(Box(name, x, y, parent));
        tool.targetObject = scene;
        tool.targetFunctionOnClick = onClick;
        tool.collisionObject = pointer;
        tool.targetFunction = onTouch;
        return tool;
    }

    public static moveTo Mover(GameObject go, float x, float y, float outX, float speed = 1f)
    {
        // The mover is added disabled, so nothing moves until a script enables it. The off-screen
        // point keeps the target's y: for the oxy wire, the target is (-1, 0.5) and the off-screen
        // point is (-8, 0.5).
        moveTo mover = Add<moveTo>(go, false);
        mover.targetPosition = new Vector3(x, y, 0);
        mover.outOfScreenPosition = new Vector3(outX, y, 0);
        mover.speed = speed;
        return mover;
    }

    /// <summary>Every scene has one SoundEffectHelper; the returned source plays its clips.</summary>
    public static AudioSource Sounds()
    {
        GameObject helper = Obj("SoundEffectHelper");
        helper.AddComponent<SoundEffectHelper>().ToolSound = new AudioClip { name = "tool" };
        AudioSource source = helper.AddComponent<AudioSource>();
        // playOnAwake is false, so enabling the source on the first frame does not play it. The
        // stub's OnEnable plays only when playOnAwake is set and a clip is present.
        source.playOnAwake = false;
        return source;
    }

    public static (MainMenu menu, DropDownThenAnnimate intro) BuildMenu()
    {
        MainMenu menu = Add<MainMenu>(Obj("MainMenu"));
        menu.ExitPanel = Obj("ExitPanel", active: false);
        menu.LoadingScreen = Obj("LoadingScreen", active: false);
        // The script sits on an inactive object, so it gets no Awake until the loading screen is
        // activated; Frame only visits active objects.
        Add<LoadingScreen>(menu.LoadingScreen);
        Obj("Bar", parent: menu.LoadingScreen).transform.localScale = new Vector3(0, 1, 1);
        GameObject intro = Obj("Intro", 0, -2);
        intro.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Obj("Title", 0, -2, intro);
        Obj("Subtitle", 0, -3, intro);
        DropDownThenAnnimate drop = Add<DropDownThenAnnimate>(intro);
        drop.Buttons = Obj("Buttons");
        drop.Machine = Obj("Machine", 0, -8);
        drop.Heart = Obj("Heart", active: false);
        // These three buttons are children of drop.Buttons, so whether they are active follows
        // that object. Exit is a root object.
        Button("Play", 8, 0, menu.gameObject, "onPlayClick", drop.Buttons);
        Button("RateUs", 8, -1.5f, menu.gameObject, "onRateUsClick", drop.Buttons);
        Button("MoreFun", 8, -3, menu.gameObject, "onMoreFunClick", drop.Buttons);
        Button("Exit", -4, 3, menu.gameObject, "onExitClick");
        Add<MusicControllar>(Obj("Music"));
        Add<FadeinOut>(Obj("Shine")).gameObject.AddComponent<tk2dSprite>();
        Add<ParticleScales>(Obj("Particles")).transform.localScale = new Vector3(0.5f, 0.5f, 1);
        return (menu, drop);
    }

    /// <summary>Stage buttons 1 to 12 stand 1.5 apart from x -8; the scene has stage 1 open.</summary>
    public static LevelSelection BuildMap()
    {
        LevelSelection map = Add<LevelSelection>(Obj("LevelSelection"));
        map.Background = Obj("Background");
        map.Glow = Obj("Glow", 0, 5);
        map.Buttons = Obj("Buttons");
        map.Locks = Obj("Locks");
        for (int i = 0; i < 12; i++)
        {
            // Button i stands at x = i * 1.5 - 8, so i = 11 gives x 8.5, named Level12 and wired
            // to onLevel12Click. Only i == 0 has its tk2dButton enabled.
            Button("Level" + (i + 1), i * 1.5f - 8, 0, map.gameObject, "onLevel" + (i + 1) + "Click", map.Buttons, i == 0);
            // Locks are plain objects with no collider, so a press at a stage's point always lands
            // on its button.
            Obj("Lock" + (i + 1), i * 1.5f - 8, 0, map.Locks);
        }
        map.LoadingScreen = Obj("LoadingScreen", active: false);
        Add<LoadingScreen>(map.LoadingScreen);
        Obj("Bar", parent: map.LoadingScreen);
        Button("Home", 0, 4, map.gameObject, "onHomeClick");
        return map;
    }

    /// <summary>
    /// The heart check-up: cloth (tool 0), cap, picker, cotton and gel bottle (tool 1), injection
    /// (tool 2), oxy wire (tool 3); each tool's pointer is hidden until its press.
    /// </summary>
    public static CheckUpScene BuildCheckUp()
    {
        // Sounds comes first, so the check-up scripts find the one helper the scene needs.
        Sounds();
        CheckUpScene s = Add<CheckUpScene>(Obj("CheckUpScene"));
        GameObject scene = s.gameObject;
        // Only the first tool group starts active. Cloth, Injection and OxyWire all stand at (3,
        // -3), but Press only considers objects active in the hierarchy, so only the open group's
        // tool can be caught.
        s.gpTools = new[] { Obj("Tool0"), Obj("Tool1", active: false), Obj("Tool2", active: false), Obj("Tool3", active: false) };
        s.gpTools[2].AddComponent<AudioSource>();
        s.character1 = Obj("Character", 0, 1);
        s.character1.AddComponent<tk2dSprite>();
        s.character1.AddComponent<AudioSource>();
        Obj("Shirt", 0, 1, s.character1);
        s.pointer = Box("ClothPointer", 0, 1, active: false);
        Tool("Cloth", 3, -3, s.gpTools[0], scene, "ClothBtnPressed", s.pointer, "ClothCollidedWithTooth");
        s.cap = Button("Cap", -3, -3, scene, "CapPressed", s.gpTools[1]);
        s.cotton = Box("Cotton", -1.5f, -1, s.gpTools[1]);
        Add<ScaleUpDown>(s.cotton, false);
        s.gelBottle = Box("GelBottle", -3, -1, s.gpTools[1]);
        s.gel = Obj("Gel", 0, 1, active: false);
        s.picker = Tool("Picker", -1.5f, -3, s.gpTools[1], scene, "", s.cotton, "pickerCollidedWithCotton").gameObject;
        // The picker starts unpressable. Its collider is off even though Tool built it on a Box.
        s.picker.GetComponent<BoxCollider>().enabled = false;
        s.picker.AddComponent<tk2dSprite>();
        s.picker.AddComponent<Animator>().enabled = false;
        Add<ScaleUpDown>(s.picker, false);
        Add<AnimationMethods>(s.picker).CheckUpScene_Objects = s;
        s.injectionPointer = Box("InjectionPointer", 1, 0, active: false);
        s.injectionBtn = Tool("Injection", 3, -3, s.gpTools[2], scene, "injectionBtnPressed", s.injectionPointer, "InjectionCollidedWithPointer").gameObject;
        s.injectionPerform = Obj("InjectionPerform", 1, 0, active: false);
        Add<AnimationMethods>(s.injectionPerform).CheckUpScene_Objects = s;
        s.oxyPointer = Box("OxyPointer", -1, 0, active: false);
        s.oxyWire = Tool("OxyWire", 3, -3, s.gpTools[3], scene, "OxyBtnPressed", s.oxyPointer, "OxyWireCollidedWithPointer").gameObject;
        Mover(s.oxyWire, -1, 0.5f, -8);
        s.Balloons = Obj("Balloons", active: false);
        s.ToolParticle = Obj("ToolParticle", active: false);
        s.nextButton = Button("Next", 3, 3, scene, "NextScene");
        // The Next button is hidden after it is built, so its tk2dButton exists but stays out of
        // reach until the scene shows it.
        s.nextButton.SetActive(false);
        return s;
    }
}
