/*
 * Plays each heart-surgery stage end to end by building its scene graph from plain objects,
 * advancing simulated time, giving presses and drags, and checking visible state after every step.
 * Tool groups sit in gpTools, and only the first starts active. Each finished step has to activate
 * the next group, so the steps inside a test only work in the order written. Each test starts with
 * Clean() and finishes by pressing next, then checks the saved GameLevel, GameManager's LevelId
 * and the name of the loaded scene.
 */
using UnityEngine;
using Xunit;
using static Scene;
using static Scenes;

public class HeartStageTests
{
    /// <summary>
    /// Returns the AudioSource on the SoundEffectHelper singleton; its timesPlayed and isPlaying
    /// counters are how these tests observe the shared pick and finish sounds.
    /// </summary>
    static AudioSource ToolSound() { return SoundEffectHelper.Instance.GetComponent<AudioSource>(); }

    [Fact]
    public void CheckUpTakesEachToolInTurnAndNextSavesStageTwo()
    {
        Clean();
        CheckUpScene s = BuildCheckUp();
        // Every test advances time before its first input, and the asserts that follow expect that
        // start-up to have already run.
        Engine.Run(0.5f);
        // The cloth is the first child of tool group 0, so it becomes usable only while that group
        // is active.
        GameObject cloth = s.gpTools[0].transform.GetChild(0).gameObject;
        // A press that misses the cloth must change nothing: group 0 stays active and the next
        // group stays hidden.
        Miss(cloth);
        Assert.True(s.gpTools[0].activeSelf);
        // Dropping the cloth on the pointer hides the pointer, swaps the character sprite,
        // replaces group 0 with group 1 and plays the tool sound exactly once.
        Drag(cloth, s.pointer);
        Assert.False(s.pointer.activeSelf);
        Assert.Equal("character", s.character1.GetComponent<tk2dSprite>().spriteName);
        Assert.False(s.gpTools[0].activeSelf);
        Assert.True(s.gpTools[1].activeSelf);
        Assert.Equal(1, ToolSound().timesPlayed);

        // The cap has to come off first; only after this click do the picker's collider and the
        // cotton's pulsing get switched on.
        Click(s.cap);
        Assert.False(s.cap.activeSelf);
        Assert.True(s.picker.GetComponent<BoxCollider>().enabled);
        Assert.True(s.cotton.GetComponent<ScaleUpDown>().enabled);
        Drag(s.picker, s.cotton);
        Assert.False(s.cotton.activeSelf);
        Assert.Equal("picker2", s.picker.GetComponent<tk2dSprite>().spriteName);
        // After the picker reaches the gel bottle, its Animator is turned on. The three messages
        // below are then sent by hand in this order, and only after all of them do the gel, the
        // picker3 sprite and group 2 appear.
        Drag(s.picker, s.gelBottle);
        Assert.True(s.picker.GetComponent<Animator>().enabled);
        s.picker.SendMessage("cottonIsColliding");
        s.picker.SendMessage("changeCottonImage");
        s.picker.SendMessage("ShowNextTool");
        Assert.True(s.gel.activeSelf);
        Assert.Equal("picker3", s.picker.GetComponent<tk2dSprite>().spriteName);
        Assert.True(s.gpTools[2].activeSelf);

        Drag(s.injectionBtn, s.injectionPointer);
        Assert.True(s.injectionPerform.activeSelf);
        // The injection step advances to group 3 only when injectionPerform receives ShowNextTool.
        s.injectionPerform.SendMessage("ShowNextTool");
        Assert.True(s.gpTools[3].activeSelf);

        Drag(s.oxyWire, s.oxyPointer);
        // The wire's position is sampled 1.2 s after the drop and must not move for the next 2.5
        // s. By 1 s after that, it has moved more than 0.3 to the left, and the balloons show.
        Engine.Run(1.2f);
        Vector3 rest = s.oxyWire.transform.position;
        Engine.Run(2.5f);
        Near(rest.x, s.oxyWire.transform.position.x);
        Assert.False(s.nextButton.activeSelf);
        Engine.Run(1f);
        Assert.True(s.oxyWire.transform.position.x < rest.x - 0.3f);
        Assert.True(s.Balloons.activeSelf);

        // Saving level 1 first lets the next press be checked as an increment to 2. The same press
        // must leave LevelId at 1, reset ToolCounter to 0 and load LevelSelection.
        PlayerPrefs.SetInt("GameLevel", 1);
        Click(s.nextButton);
        Assert.Equal(2, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(1, GameManager.Instance.LevelId);
        Assert.Equal(0, GameManager.Instance.ToolCounter);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    /// <summary>
    /// Creates count groups named Tool0, Tool1 and so on, with only index 0 active. For example,
    /// Groups(3) yields Tool0 on and Tool1 and Tool2 off, which matches the one-group-at-a-time
    /// rule.
    /// </summary>
    static GameObject[] Groups(int count)
    {
        GameObject[] tools = new GameObject[count];
        for (int i = 0; i < count; i++) tools[i] = Obj("Tool" + i, active: i == 0);
        return tools;
    }

    /// <summary>
    /// Builds the zoom camera the chest-opening tests read. A ZoomCamera is added to an object
    /// named tk2dCamera, and that object's tk2dCamera is returned so tests can assert on its
    /// ZoomFactor.
    /// </summary>
    static tk2dCamera Zoomer()
    {
        return Add<ZoomCamera>(Obj("tk2dCamera"), false).GetComponent<tk2dCamera>();
    }

    [Fact]
    public void SkinCuttingDrawsCutsAndOpensTheChestWithAZoom()
    {
        Clean();
        Sounds();
        SkinCuttingScene s = Add<SkinCuttingScene>(Obj("SkinCuttingScene"));
        GameObject scene = s.gameObject;
        s.gpTools = Groups(3);
        // Group 2 is given an AudioSource before the scene runs.
        s.gpTools[2].AddComponent<AudioSource>();
        s.ToolParticle = Obj("ToolParticle", active: false);
        s.markerPointer = Box("MarkerPointer", 0, 1, active: false);
        s.markerLine = Obj("MarkerLine", 0, 1, active: false);
        AudioSource lineSound = Voice(s.markerLine);
        s.marker = Tool("Marker", 3, -3, s.gpTools[0], scene, "MarkerBtnPressed", s.markerPointer, "MarkerCollidedWithPointer").gameObject;
        Mover(s.marker, 1, 1, 8);
        s.scalpelPointers = Obj("ScalpelPointers", active: false);
        s.scalpelPointers.AddComponent<AudioSource>();
        // The four cuts sit on the row y 1 at x = i * 0.8 - 1, which gives -1, -0.2, 0.6 and 1.4.
        // Their renderers start hidden, so a visible renderer later means that cut was made.
        GameObject[] cuts = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            cuts[i] = Box("Cut" + i, i * 0.8f - 1, 1, s.scalpelPointers);
            cuts[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
            cuts[i].AddComponent<MeshRenderer>().enabled = false;
        }
        s.cutComplete = Obj("CutComplete", active: false);
        s.scalpel = Box("Scalpel", 5, -3, s.gpTools[1]);
        ScalpelDMC scalpel = Add<ScalpelDMC>(s.scalpel);
        scalpel.skinCutting_Objects = s;
        scalpel.targetObject = scene;
        scalpel.targetFunctionOnClick = "ScalpelBtnPressed";
        // XPos_moveOnActive is 2, and the scalpel is later expected near x 2 once group 1 has slid
        // in.
        scalpel.XPos_moveOnActive = 2;
        scalpel.collisionObjects = cuts;
        // The blade is a small child 0.8 above the scalpel's middle, scaled to 0.3 so that only a
        // narrow box touches the cuts.
        scalpel.collidingObject = Box("Blade", 5, -2.2f, s.scalpel);
        scalpel.collidingObject.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        Mover(s.scalpel, 2, -3, 8);
        s.leftOpenerPointer = Box("LeftOpenerPointer", -1.04f, 0.7f, active: false);
        s.rightOpenerPointer = Box("RightOpenerPointer", 1.23f, 0.7f, active: false);
        s.leftOpener = Tool("LeftOpener", -3, -3, s.gpTools[2], scene, "LeftOpenerBtnPressed", s.leftOpenerPointer, "leftOpennerCollidedWithPointer").gameObject;
        s.rightOpener = Tool("RightOpener", 3, -3, s.gpTools[2], scene, "RightOpenerBtnPressed", s.rightOpenerPointer, "RightOpennerCollidedWithPointer").gameObject;
        s.rightOpener.SetActive(false);
        s.OpenChest = Obj("OpenChest", active: false);
        s.Balloons = Obj("Balloons", active: false);
        s.nextButton = Button("Next", 3, 3, scene, "NextScene");
        s.nextButton.SetActive(false);
        s.MyCamera = Zoomer();
        Engine.Run(0.5f);

        // A missed press comes first. The drag onto the marker pointer then shows the line and
        // hides the pointer.
        Miss(s.marker);
        Drag(s.marker, s.markerPointer);
        Assert.True(s.markerLine.activeSelf);
        Assert.False(s.markerPointer.activeSelf);
        Engine.Run(0.2f);
        Assert.True(lineSound.isPlaying);
        // Clicking the marker again while the line plays must not bring the marker pointer back.
        Click(s.marker);
        Assert.False(s.markerPointer.activeSelf);
        // The line sound has stopped after 4 s, yet group 1 stays hidden for 1 more second, and
        // the scalpel then needs about 1.1 s to reach x 2.
        Engine.Run(4f);
        Assert.False(lineSound.isPlaying);
        Assert.False(s.gpTools[1].activeSelf);
        Engine.Run(1f);
        Assert.True(s.gpTools[1].activeSelf);
        Engine.Run(1.1f);
        Near(2f, s.scalpel.transform.position.x);

        Miss(s.scalpel, -1, 0);
        // The stroke runs at y 0.2, which puts the blade 0.8 higher on the cuts' row at y 1. It
        // sweeps x from -1.5 to 2.5, which covers all four cuts from -1 to 1.4.
        Engine.Drag(2, -3, -1.5f, 0.2f, 2.5f, 0.2f);
        foreach (GameObject cut in cuts)
        {
            // Every cut that was struck ends with its collider off and its renderer on.
            Assert.False(cut.GetComponent<BoxCollider>().enabled);
            Assert.True(cut.GetComponent<MeshRenderer>().enabled);
        }
        // The cut-complete art appears 1 s after the stroke, and the opener group follows 1.2 s
        // later.
        Engine.Run(1f);
        Assert.True(s.cutComplete.activeSelf);
        Assert.False(s.scalpelPointers.activeSelf);
        Engine.Run(1.2f);
        Assert.True(s.gpTools[2].activeSelf);

        // The right opener only appears once the left one is placed, and it comes to rest at its
        // pointer's x of 1.23.
        Drag(s.leftOpener, s.leftOpenerPointer);
        Assert.True(s.rightOpener.activeSelf);
        Drag(s.rightOpener, s.rightOpenerPointer);
        Near(1.23f, s.rightOpener.transform.position.x);
        // The camera zooms past 1.2 during the opening. The chest then opens with the openers
        // spread to -1.91 and 2.08, and the zoom returns to 1 before next and the balloons show.
        Engine.Run(1f);
        Assert.True(s.MyCamera.ZoomFactor > 1.2f);
        Engine.Run(3f);
        Assert.True(s.OpenChest.activeSelf);
        Near(-1.91f, s.leftOpener.transform.position.x);
        Near(2.08f, s.rightOpener.transform.position.x);
        Engine.Run(3.2f);
        Near(1f, s.MyCamera.ZoomFactor);
        Assert.True(s.nextButton.activeSelf);
        Assert.True(s.Balloons.activeSelf);

        Click(s.nextButton);
        // No level was saved beforehand in this test, yet the saved level still comes out as 3,
        // one above LevelId 2.
        Assert.Equal(3, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(2, GameManager.Instance.LevelId);
    }

    [Fact]
    public void HeartReplacementClampsCutsSwapsTheHeartAndJoinsIt()
    {
        Clean();
        Sounds();
        HeartReplaceScene s = Add<HeartReplaceScene>(Obj("HeartReplaceScene"));
        GameObject scene = s.gameObject;
        // Five groups are used, and only groups 1 and 4 are given AudioSources before the scene
        // runs.
        s.gpTools = Groups(5);
        s.gpTools[1].AddComponent<AudioSource>();
        s.gpTools[4].AddComponent<AudioSource>();
        s.ToolParticle = Obj("ToolParticle", active: false);
        s.Heart = Obj("Heart", 0, 2);
        s.Heart.AddComponent<Animator>();
        // Each clamp pointer is an inactive box on the row y 1 with a renderer and an inactive
        // "Clamped" child at the same spot. Placing a clamp is checked by that child appearing and
        // the pointer's renderer going off.
        GameObject ClampPointer(string name, float x)
        {
            GameObject pointer = Box(name, x, 1, active: false);
            pointer.AddComponent<MeshRenderer>();
            Obj(name + "Clamped", x, 1, pointer, false);
            return pointer;
        }
        s.greenCPointer = ClampPointer("GreenCPointer", -1);
        s.purpleCPointer = ClampPointer("PurpleCPointer", 0);
        s.brownCPointer = ClampPointer("BrownCPointer", 1);
        // All three clamps share group 0 and the same start at (3, -3), but purple and brown start
        // hidden, so the clamps can only go in the order green, purple, brown.
        s.greenClamp = Tool("GreenClamp", 3, -3, s.gpTools[0], scene, "GreenClampBtnPressed", s.greenCPointer, "greenClampCollidedWithPointer").gameObject;
        s.purpleClamp = Tool("PurpleClamp", 3, -3, s.gpTools[0], scene, "PurpleClampBtnPressed", s.purpleCPointer, "purpleClampCollidedWithPointer").gameObject;
        s.brownClamp = Tool("BrownClamp", 3, -3, s.gpTools[0], scene, "BrownClampBtnPressed", s.brownCPointer, "brownClampCollidedWithPointer").gameObject;
        s.purpleClamp.SetActive(false);
        s.brownClamp.SetActive(false);
        s.VeinPointers = Box("VeinPointers", 0, 0, active: false);
        s.Scissor = Tool("Scissor", 3, -3, s.gpTools[1], scene, "ScissorBtnPressed", s.VeinPointers, "callShowNextTool").gameObject;
        s.Scissor.AddComponent<MeshRenderer>();
        // The ImageChanging component is given the ScissorOpen child as its after-object, and that
        // child's renderer starts off.
        ImageChanging flip = Add<ImageChanging>(s.Scissor, false);
        flip.afterObject = Obj("ScissorOpen", 3, -3, s.Scissor);
        flip.afterObject.AddComponent<MeshRenderer>().enabled = false;
        s.wires = Obj("Wires", active: false);
        s.wires.AddComponent<AudioSource>();
        Mover(s.wires, 0, 8, 0);
        s.greenVPointer = Box("GreenVPointer", -1, 1, active: false);
        s.brownVPointer = Box("BrownVPointer", 0, 1, active: false);
        s.purpleVPointer = Box("PurpleVPointer", 1, 1, active: false);
        s.greenWire = Tool("GreenWire", -2, -3, s.wires, scene, "GreenWireBtnPressed", s.greenVPointer, "greenWireCollidedWithPointer").gameObject;
        s.brownWire = Tool("BrownWire", 0, -3, s.wires, scene, "BrownWireBtnPressed", s.brownVPointer, "brownWireCollidedWithPointer").gameObject;
        s.purpleWire = Tool("PurpleWire", 2, -3, s.wires, scene, "PurpleWireBtnPressed", s.purpleVPointer, "purpleWireCollidedWithPointer").gameObject;
        // Sprites are added to the wires so that the brown wire's SortingOrder can be asserted
        // after it is placed.
        foreach (GameObject wire in new[] { s.greenWire, s.brownWire, s.purpleWire }) wire.AddComponent<tk2dSprite>();
        Mover(s.gpTools[2], -8, 0, -8).gameObject.name = "HeartTray";
        s.ScanMachine = Obj("ScanMachine", 5, 3, active: false);
        // The scan machine starts hidden at x 5 and has a moveTo aimed at (3, 3). Its child Beep
        // gives the sound that is checked later.
        Add<moveTo>(s.ScanMachine).targetPosition = new Vector3(3, 3, 0);
        AudioSource beep = Voice(Obj("Beep", 5, 3, s.ScanMachine));
        s.current = Obj("Current", active: false);
        // The new heart aims at the brown vein pointer, which is the same middle target the brown
        // wire used.
        s.newHeart = Tool("NewHeart", 3, -3, s.gpTools[3], scene, "NewHeartBtnPressed", s.brownVPointer, "NewHeartCollidedWithPointer").gameObject;
        Add<ScaleUpDown>(s.newHeart);
        s.newHeart.AddComponent<Animator>().enabled = false;
        s.IceBox = Obj("IceBox", 3, -3, s.gpTools[3]);
        Mover(s.IceBox, 3, -3, 8);
        // The joints reuse the vein pointers: left goes to green, middle to brown and right to
        // purple.
        s.leftJoint = Tool("LeftJoint", -2, -3, s.gpTools[4], scene, "leftJointBtnPressed", s.greenVPointer, "LeftJointCollidedWithPointer").gameObject;
        s.middleJoint = Tool("MiddleJoint", 0, -3, s.gpTools[4], scene, "middleJointBtnPressed", s.brownVPointer, "MiddleJointCollidedWithPointer").gameObject;
        s.rightJoint = Tool("RightJoint", 2, -3, s.gpTools[4], scene, "rightJointBtnPressed", s.purpleVPointer, "RightJointCollidedWithPointer").gameObject;
        s.Balloons = Obj("Balloons", active: false);
        s.nextButton = Button("Next", 3, 3, scene, "NextScene");
        s.nextButton.SetActive(false);
        Engine.Run(0.5f);
        // Starting the scene plays HeartBeatingAni on the old heart.
        Assert.Equal("HeartBeatingAni", s.Heart.GetComponent<Animator>().playedState);

        Miss(s.greenClamp);
        // Purple stays hidden until green is clamped, and group 1 only opens after the brown clamp
        // is placed.
        Assert.False(s.purpleClamp.activeSelf);
        Drag(s.greenClamp, s.greenCPointer);
        Assert.True(s.greenCPointer.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(s.greenCPointer.GetComponent<MeshRenderer>().enabled);
        Drag(s.purpleClamp, s.purpleCPointer);
        Drag(s.brownClamp, s.brownCPointer);
        Assert.True(s.brownCPointer.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(s.gpTools[1].activeSelf);

        // The press at (3, -3) is held on the scissor. At 0.55 s the vein pointers show and the
        // scissor's renderer is on. Half a second later the renderer is off, and only then is the
        // press released.
        Engine.Press(3, -3);
        Engine.Run(0.55f);
        Assert.True(s.VeinPointers.activeSelf);
        Assert.True(s.Scissor.GetComponent<MeshRenderer>().enabled);
        Engine.Run(0.5f);
        Assert.False(s.Scissor.GetComponent<MeshRenderer>().enabled);
        Engine.Release();
        // Once the scissor reaches the veins, the wires appear and group 1 closes. The scissor's
        // renderer then stays as it is for the next 1.6 s.
        Drag(s.Scissor, s.VeinPointers);
        Assert.True(s.wires.activeSelf);
        Assert.False(s.gpTools[1].activeSelf);
        bool shown = s.Scissor.GetComponent<MeshRenderer>().enabled;
        Engine.Run(1.6f);
        Assert.Equal(shown, s.Scissor.GetComponent<MeshRenderer>().enabled);

        // The wires may go in any order. The scan machine appears only with the third, and the
        // brown wire ends at SortingOrder 4.
        Drag(s.purpleWire, s.purpleVPointer);
        Drag(s.greenWire, s.greenVPointer);
        Assert.False(s.ScanMachine.activeSelf);
        Drag(s.brownWire, s.brownVPointer);
        Assert.Equal(4, s.brownWire.GetComponent<tk2dSprite>().SortingOrder);
        Assert.True(s.ScanMachine.activeSelf);
        // The beep is checked one frame after the machine appears, not in the same frame.
        Engine.Frame();
        Assert.True(beep.isPlaying);
        // The current shows 1.1 s after the scan, and 1 s later the new heart's group 3 and the
        // heart tray group 2 are both active.
        Engine.Run(1.1f);
        Assert.True(s.current.activeSelf);
        Engine.Run(1f);
        Assert.True(s.gpTools[3].activeSelf);
        Assert.True(s.gpTools[2].activeSelf);

        // Placing the new heart shows the ice box, starts the heart's Animator and stops the beep.
        // Group 4 with the joints opens 1.1 s later.
        Drag(s.newHeart, s.brownVPointer);
        Assert.True(s.IceBox.activeSelf);
        Assert.True(s.newHeart.GetComponent<Animator>().enabled);
        Assert.False(beep.isPlaying);
        Engine.Run(1.1f);
        Assert.True(s.gpTools[4].activeSelf);

        Drag(s.leftJoint, s.greenVPointer);
        Drag(s.middleJoint, s.brownVPointer);
        // The next button stays hidden until the third joint is placed.
        Assert.False(s.nextButton.activeSelf);
        Drag(s.rightJoint, s.purpleVPointer);
        Assert.True(s.nextButton.activeSelf);
        Assert.True(s.Balloons.activeSelf);
        Click(s.nextButton);
        Assert.Equal("RibsJoiningScene", Application.loadedLevelName);
    }

    [Fact]
    public void RibsJoiningPutsThreeBonesOnTheTray()
    {
        Clean();
        Sounds();
        RibsJoiningScene s = Add<RibsJoiningScene>(Obj("RibsJoiningScene"));
        // The loading screen starts hidden and has a Bar child.
        s.LoadingScreen = Obj("LoadingScreen", active: false);
        Obj("Bar", parent: s.LoadingScreen);
        Add<LoadingScreen>(s.LoadingScreen);
        s.BonePointer1 = Obj("BonePointer1", active: false);
        // The tray starts off to the left at x -5.18 with its collider off. It slides to -1.77 to
        // receive each bone and then back again.
        s.tray = Box("Tray", -5.18f, -3, colliderOn: false);
        s.BonePicker = Box("BonePicker", 5, -3);
        s.BonePicker.AddComponent<MeshRenderer>();
        // The inactive HeldBone child shows only while the picker is carrying a bone.
        Obj("HeldBone", 5, -3, s.BonePicker, false);
        BonePartsPicker picker = Add<BonePartsPicker>(s.BonePicker);
        picker.BoneCureScene_Objects = s;
        picker.targetObject = s.gameObject;
        picker.targetFunctionOnClick = "BonePickerBtnPressed";
        picker.XPos_moveOnActive = 2;
        picker.collidingObject = Box("Tip", 5, -2.2f, s.BonePicker);
        picker.collidingObject.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        // The three bones are placed at x 1, 0 and -1 on y 1 and are picked in that index order.
        picker.collisionObjects = new[] { Box("Bone1", 1, 1), Box("Bone2", 0, 1), Box("Bone3", -1, 1) };
        picker.BoneInTray = new[] { Obj("TrayBone1", parent: s.tray, active: false), Obj("TrayBone2", parent: s.tray, active: false), Obj("TrayBone3", parent: s.tray, active: false) };
        Mover(s.BonePicker, 2, -3, 8);
        s.Balloons = Obj("Balloons", active: false);
        s.nextButton = Button("Next", 3, 3, s.gameObject, "NextScene");
        s.nextButton.SetActive(false);
        Engine.Run(1.1f);
        Near(2f, s.BonePicker.transform.position.x);
        Assert.True(s.LoadingScreen.activeSelf);

        // A press beside the picker shows BonePointer1 and switches on the tray's collider.
        Miss(s.BonePicker, -1, 0);
        Assert.True(s.BonePointer1.activeSelf);
        Assert.True(s.tray.GetComponent<BoxCollider>().enabled);
        for (int i = 0; i < 3; i++)
        {
            Vector3 at = s.BonePicker.transform.position, bone = picker.collisionObjects[i].transform.position;
            // Dropping 0.8 below the bone puts the tip onto it. The bone then hides, and the
            // picker shows the held bone.
            Engine.Drag(at.x, at.y, bone.x, bone.y - 0.8f);
            Assert.True(s.BonePicker.transform.GetChild(0).gameObject.activeSelf);
            Assert.False(picker.collisionObjects[i].activeSelf);
            Engine.Run(0.6f);
            Near(-1.77f, s.tray.transform.position.x);
            at = s.BonePicker.transform.position;
            // Releasing at y -3.8 puts the tip at -3.0, which is the tray's row, at the tray's
            // resting x of -1.77.
            Engine.Drag(at.x, at.y, -1.77f, -3.8f);
            Assert.True(picker.BoneInTray[i].activeSelf);
            Assert.False(s.BonePicker.transform.GetChild(0).gameObject.activeSelf);
            Engine.Run(0.6f);
            Near(-5.18f, s.tray.transform.position.x);
        }
        // Once all three bones are in, the tray hides after 0.5 s. Next, the balloons and the tool
        // sound follow 1 s later.
        Engine.Run(0.5f);
        Assert.False(s.tray.activeSelf);
        Assert.False(s.nextButton.activeSelf);
        Engine.Run(1f);
        Assert.True(s.nextButton.activeSelf);
        Assert.True(s.Balloons.activeSelf);
        Assert.True(ToolSound().isPlaying);
        Click(s.nextButton);
        Assert.Equal("skinJoiningScene", Application.loadedLevelName);
    }

    [Fact]
    public void SkinJoiningClosesTheChestStitchesAndBandages()
    {
        Clean();
        Sounds();
        SkinJoiningScene s = Add<SkinJoiningScene>(Obj("SkinJoiningScene"));
        GameObject scene = s.gameObject;
        s.gpTools = Groups(3);
        s.ToolParticle = Obj("ToolParticle", active: false);
        // Only the left opener's pointer and the left opener's button start active.
        s.leftOpenerPointer = Obj("LeftOpenerPointer");
        s.rightOpenerPointer = Obj("RightOpenerPointer", active: false);
        s.leftOpener = Button("LeftOpener", -2, 0, scene, "LeftOpenerBtnPressed", s.gpTools[0]);
        s.rightOpener = Button("RightOpener", 2, 0, scene, "RightOpenerBtnPressed", s.gpTools[0], false);
        Mover(s.leftOpener, -0.5f, 0, -8);
        Mover(s.rightOpener, 0.5f, 0, 8);
        s.cutComplete = Obj("CutComplete");
        s.OpenChest = Obj("OpenChest", active: false);
        s.NeedlePointer = Box("NeedlePointer", 0.26f, 2.5f, active: false);
        s.needle = Tool("Needle", 3, -3, s.gpTools[1], scene, "NeedleBtnPressed", s.NeedlePointer, "NeedleCollidedWithPointer").gameObject;
        s.needle.AddComponent<Animator>().enabled = false;
        Mover(s.needle, 0.26f, 0.5f, 8);
        s.woundStichingAni = Obj("WoundStitching", active: false);
        AudioSource stitch = s.woundStichingAni.AddComponent<AudioSource>();
        s.bandageRoll = Tool("BandageRoll", 3, -3, s.gpTools[2], scene, "BandageBtnPressed", s.NeedlePointer, "BandageCollidedWithPointer").gameObject;
        Mover(s.bandageRoll, 0.11f, 0.5f, 8);
        s.bandage = Obj("Bandage", active: false);
        s.Balloons = Obj("Balloons", active: false);
        s.nextButton = Button("Next", 3, 3, scene, "NextScene");
        s.nextButton.SetActive(false);
        s.MyCamera = Zoomer();
        Engine.Run(0.5f);

        // The right opener is clicked before the left one and must not move: 0.5 s later it is
        // still at x 2.
        Click(s.rightOpener);
        Engine.Run(0.5f);
        Near(2f, s.rightOpener.transform.position.x);
        // The left click shows the right pointer. The right click then moves both openers to ±0.5
        // and zooms the camera in.
        Click(s.leftOpener);
        Assert.True(s.rightOpenerPointer.activeSelf);
        Click(s.rightOpener);
        Engine.Run(1.5f);
        Near(0.5f, s.rightOpener.transform.position.x);
        Near(-0.5f, s.leftOpener.transform.position.x);
        Assert.True(s.MyCamera.ZoomFactor > 1.2f);
        // Two seconds later the chest has opened and the cut art is gone. After 3.6 s more, the
        // zoom is back at 1 and the needle group is active.
        Engine.Run(2f);
        Assert.True(s.OpenChest.activeSelf);
        Assert.False(s.cutComplete.activeSelf);
        Engine.Run(3.6f);
        Near(1f, s.MyCamera.ZoomFactor);
        Assert.True(s.gpTools[1].activeSelf);

        Miss(s.needle);
        // Within 0.6 s the needle settles on its pointer at (0.26, 2.5).
        Drag(s.needle, s.NeedlePointer);
        Engine.Run(0.6f);
        Near(0.26f, s.needle.transform.position.x);
        Near(2.5f, s.needle.transform.position.y);
        // After 1.5 s the needle's Animator is on, the stitching object shows and the open chest
        // hides.
        Engine.Run(1.5f);
        Assert.True(s.needle.GetComponent<Animator>().enabled);
        Assert.True(s.woundStichingAni.activeSelf);
        Assert.False(s.OpenChest.activeSelf);
        // The needle animation has stopped by 7 s with 6 or 7 stitch sounds played, and 3 s later
        // the count is exactly 7.
        Engine.Run(7f);
        Assert.False(s.needle.GetComponent<Animator>().enabled);
        Assert.InRange(stitch.timesPlayed, 6, 7);
        Engine.Run(3f);
        Assert.Equal(7, stitch.timesPlayed);
        Assert.True(s.gpTools[2].activeSelf);

        // Applying the bandage shows it after 1.1 s, and the next button appears after 5.5 s more.
        Drag(s.bandageRoll, s.NeedlePointer);
        Engine.Run(1.1f);
        Assert.True(s.bandage.activeSelf);
        Engine.Run(5.5f);
        Assert.True(s.nextButton.activeSelf);
        Click(s.nextButton);
        // The last press saves level 5, leaves LevelId at 4 and loads LastScene.
        Assert.Equal(5, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(4, GameManager.Instance.LevelId);
        Assert.Equal("LastScene", Application.loadedLevelName);
    }
}
