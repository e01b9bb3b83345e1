/*
 * Plays the later surgery stages end to end with the same scene-building and simulated-input
 * helpers: a wound cut followed by cream, dirt cleaning, a foot operation, bone fragment
 * replacement and stitching with bandaging. Tools are moved with presses and drags under advancing
 * time, and checks are made on visibility, positions, sounds and saved progress. Each test depends
 * on its steps running in order, because each finished step reveals or enables the next target.
 */
using UnityEngine;
using Xunit;
using static Scene;
using static Scenes;

public class LaterStageTests
{
    /// <summary>
    /// Makes four half-size boxes spaced step apart from x0 on the row y. For example, Row("Cut",
    /// -1, 0.8f, 1) gives x -1, -0.2, 0.6 and 1.4.
    /// </summary>
    static GameObject[] Row(string name, float x0, float step, float y, GameObject parent = null)
    {
        GameObject[] row = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            row[i] = Box(name + i, x0 + i * step, y, parent);
            row[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
        }
        return row;
    }

    /// <summary>A tool slid in at x 2, its tip 0.8 above its middle, a press playing the pick sound.</summary>
    static T SlidingTool<T>(string name, GameObject parent, out GameObject tip) where T : MonoBehaviour, new()
    {
        GameObject tool = Box(name, 5, -3, parent);
        tip = Box("Tip", 5, -2.2f, tool);
        tip.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        // The tool slides from x 5 to x 2, and the tests wait about 1.1 s before reading that x.
        Mover(tool, 2, -3, 8);
        return Add<T>(tool);
    }

    [Fact]
    public void WoundIsCutAlongFourPointersThenCreamGoesOnFourStains()
    {
        Clean();
        AudioSource sounds = Sounds();
        StuntScene s = Add<StuntScene>(Obj("StuntScene"));
        s.gpTools = new[] { Obj("Tool0"), Obj("Tool1", active: false), Obj("Tool2", active: false) };
        // The AudioSource on group 1 counts the cuts, and exactly four plays are expected.
        AudioSource cutSound = s.gpTools[1].AddComponent<AudioSource>();
        s.ToolParticle = Obj("ToolParticle", active: false);
        s.Drop = Obj("Drop", active: false);
        s.woundPointers = Obj("WoundPointers");
        s.cutComplete = Obj("CutComplete", active: false);
        s.scalpelCuts = Obj("ScalpelCuts");
        GameObject[] cuts = Row("Cut", -1, 0.8f, 1, s.woundPointers);
        foreach (GameObject cut in cuts) cut.AddComponent<MeshRenderer>().enabled = false;
        StuntScalpelDMC scalpel = SlidingTool<StuntScalpelDMC>("Scalpel", s.gpTools[0], out GameObject scalpelTip);
        scalpel.StuntScene_Objects = s;
        // Both tools send their press to ToolPickerSound on the shared sound object and not to the
        // scene.
        scalpel.targetObject = sounds.gameObject;
        scalpel.targetFunctionOnClick = "ToolPickerSound";
        scalpel.XPos_moveOnActive = 2;
        scalpel.collidingObject = scalpelTip;
        scalpel.collisionObjects = cuts;
        StainsCreamDMC cream = SlidingTool<StainsCreamDMC>("Cream", s.gpTools[1], out GameObject creamTip);
        cream.StuntScene_Objects = s;
        cream.targetObject = sounds.gameObject;
        cream.targetFunctionOnClick = "ToolPickerSound";
        cream.XPos_moveOnActive = 2;
        cream.collidingObject = creamTip;
        // The stain pointers sit at x -1.5, -0.5, 0.5 and 1.5 on y 1, and the stains sit above
        // them on y 2. Each stain has a hidden Cream child and a disabled ScaleUpDown.
        cream.collisionObjects = Row("StainPointer", -1.5f, 1, 1);
        cream.Stains = Row("Stain", -1.5f, 1, 2);
        foreach (GameObject stain in cream.Stains)
        {
            Obj("Cream", stain.transform.position.x, 2, stain, false);
            Add<ScaleUpDown>(stain, false);
        }
        Engine.Run(1.1f);
        Near(2, scalpel.transform.position.x);

        Miss(scalpel.gameObject, -1, 0);
        // This is the same stroke as the chest cut: at y 0.2 the tip runs along y 1 from x -1.5 to
        // 2.5 and crosses every cut.
        Engine.Drag(2, -3, -1.5f, 0.2f, 2.5f, 0.2f);
        Assert.Equal(4, cutSound.timesPlayed);
        Assert.All(cuts, cut => Assert.True(cut.GetComponent<MeshRenderer>().enabled && !cut.GetComponent<BoxCollider>().enabled));
        // One second after the stroke, both the pointers and the scalpel cuts hide and the
        // cut-complete art shows. The cream group opens 1.2 s later.
        Engine.Run(1f);
        Assert.False(s.woundPointers.activeSelf);
        Assert.True(s.cutComplete.activeSelf);
        Assert.False(s.scalpelCuts.activeSelf);
        Engine.Run(1.2f);
        Assert.True(s.gpTools[1].activeSelf);
        Engine.Run(1.1f);

        for (int i = 0; i < 4; i++)
        {
            Vector3 pointer = cream.collisionObjects[i].transform.position;
            // Dropping 0.8 below a pointer puts the tip on it. The cream then holds 1.12 to the
            // right; for the first pointer at -1.5 that is x -0.38.
            Engine.Drag(2, -3, pointer.x, pointer.y - 0.8f);
            Near(pointer.x + 1.12f, cream.transform.position.x);
            Assert.False(cream.collisionObjects[i].activeSelf);
            Assert.True(s.Drop.activeSelf);
            Assert.True(cream.Stains[i].transform.GetChild(0).gameObject.activeSelf);
            // After 2.3 s the drop has gone, the cream is back at x 2 and the stain has started
            // pulsing.
            Engine.Run(2.3f);
            Assert.False(s.Drop.activeSelf);
            Near(2, cream.transform.position.x);
            Assert.True(cream.Stains[i].GetComponent<ScaleUpDown>().enabled);
        }
        // Group 2 does not open on the fourth stain. It opens 2 s later, when the cream has slid
        // past x 2.3, and ToolCounter then reads 2.
        Assert.False(s.gpTools[2].activeSelf);
        Engine.Run(2f);
        Assert.True(cream.transform.position.x > 2.3f);
        Assert.True(s.gpTools[2].activeSelf);
        Assert.Equal(2, GameManager.Instance.ToolCounter);
    }

    [Fact]
    public void CleanerCleansTheFourPatchesInTurnAndBringsTheBoneClamp()
    {
        Clean();
        AudioSource toolSound = Sounds();
        GameObject cleaner = Box("Cleaner", 2.22f, -7.87f);
        AudioSource cleanerSound = Voice(cleaner, false);
        CleanerScript c = Add<CleanerScript>(cleaner);
        c.StarParticles = Obj("Stars");
        // The progress bar's Fill child starts at a y scale of 0.
        c.DirtPointer = Obj("DirtPointer", active: false);
        c.OldBonePlucker = Obj("OldBonePlucker", 8, -4, active: false);
        c.Pbar = Obj("Pbar");
        Obj("Fill", parent: c.Pbar);
        // The four patches are cleaned in the order d5, d6, d7, d8, and all start with their
        // colliders off.
        GameObject[] dirt = { Box("d5", 4.53f, -2.51f), Box("d6", 4.13f, -4.99f), Box("d7", 4.53f, -7.75f), Box("d8", 2.27f, -6.96f) };
        foreach (GameObject d in dirt)
        {
            d.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            d.GetComponent<BoxCollider>().enabled = false;
        }
        c.d5 = dirt[0];
        c.d6 = dirt[1];
        c.d7 = dirt[2];
        c.d8 = dirt[3];
        Engine.Run(0.1f);
        Near(0, c.Pbar.transform.GetChild(0).localScale.y);

        // The offset (4.13 - 2.22, -4.99 + 7.87) = (1.91, 2.88) puts the press over d6 at (4.13,
        // -4.99). Pressing that patch out of turn leaves it in place.
        Miss(cleaner, 4.13f - 2.22f, -4.99f + 7.87f);
        Assert.True(dirt[1].activeSelf);
        // These are the DirtPointer x values expected after patches 0, 1 and 2; no value follows
        // the last patch.
        float[] pointerX = { 1.26f, 1.6956f, -0.6377f };
        for (int i = 0; i < 4; i++)
        {
            // The patch shrinks from 0.5 while the cleaner's sound plays. It is gone 3.1 s after
            // the drop, and then the next patch's collider turns on and the cleaner returns to x
            // 2.22.
            Drag(cleaner, dirt[i]);
            Assert.True(cleanerSound.isPlaying);
            Engine.Run(1.5f);
            Assert.InRange(dirt[i].transform.localScale.x, 0.05f, 0.45f);
            Engine.Run(1.6f);
            Assert.False(dirt[i].activeSelf);
            Assert.False(cleanerSound.isPlaying);
            if (i == 3) break;
            Assert.True(dirt[i + 1].GetComponent<BoxCollider>().enabled);
            Near(pointerX[i], c.DirtPointer.transform.position.x);
            Near(2.22f, cleaner.transform.position.x);
        }
        // After the fourth patch, the cleaner hides and the stars and tool sound start. The bone
        // plucker appears and slides from x 8 to 0.18 in about 0.8 s.
        Assert.False(cleaner.activeSelf);
        Assert.True(c.StarParticles.activeSelf);
        Assert.True(toolSound.isPlaying);
        Assert.True(c.OldBonePlucker.activeSelf);
        Engine.Run(0.8f);
        Near(0.18f, c.OldBonePlucker.transform.position.x);
    }

    [Fact]
    public void FootOperationInjectsOpensTheCutAndOpensTheBoneWithAZoom()
    {
        Clean();
        Sounds();
        OperationMain main = Add<OperationMain>(Obj("OperationMain"));
        GameObject syringe = Box("Syringe", 2, -3.92f);
        AudioSource syringeSound = Voice(syringe, false);
        InjectionOperationScript injection = Add<InjectionOperationScript>(syringe);
        Obj("Body", parent: syringe);
        Obj("Liquid", parent: syringe);
        Obj("Plunger", parent: syringe);
        injection.StarParticles = Obj("Stars");
        injection.Scalpel = Obj("Scalpel", 8, 0, active: false);
        // The injection point starts hidden and has no collider.
        injection.InjectionPoint = Box("InjectionPoint", 0, 0, active: false, colliderOn: false);
        GameObject wound = Box("WoundAfterCut", 0.2f, 0.5f);
        GameObject opener = At("Opener", 2.2285f, -3.7023f, 1);
        opener.AddComponent<BoxCollider>();
        AudioSource openerSound = Voice(opener, false);
        OpenerScript first = Add<OpenerScript>(opener);
        first.OpenerPointer = Obj("OpenerPointer", active: false);
        first.WoundAfterCut = wound;
        // Picker2 waits off screen at x 8 and carries the second opener's script.
        first.Picker2 = Box("Picker2", 8, -3.5628f, active: false);
        AudioSource picker2Sound = Voice(first.Picker2, false);
        OpnerScript2 second = Add<OpnerScript2>(first.Picker2);
        second.OpnerPointer2 = Obj("OpnerPointer2", active: false);
        second.tk2dCam = Obj("tk2dCamera");
        tk2dCamera cam = second.tk2dCam.AddComponent<tk2dCamera>();
        second.BoneOpening = Obj("BoneOpening", active: false);
        second.Point1 = Obj("Point1", -5, 0);
        second.WoundAfterCut = wound;
        // The next button waits off screen at x 8 and calls NextButton on OperationMain.
        second.NextButton = Button("Next", 8, 3, main.gameObject, "NextButton");
        second.Baloons = Obj("Balloons", active: false);
        Engine.Run(0.1f);

        // After a missed press, the syringe is dropped on the injection point. It snaps to x -0.01
        // and plays its sound, the scalpel shows 1.1 s later, and the syringe leaves to x -7.
        Miss(syringe, -1, 2);
        Drag(syringe, injection.InjectionPoint);
        Assert.True(syringeSound.isPlaying);
        Near(-0.01f, syringe.transform.position.x);
        Engine.Run(1.1f);
        Assert.True(injection.Scalpel.activeSelf);
        Engine.Run(0.7f);
        Near(-7, syringe.transform.position.x);
        Near(2.27f, injection.Scalpel.transform.position.x);

        // The opener snaps to (0.21, 0.538) on the wound. Picker2 then appears and slides in to x
        // 2.1362.
        Drag(opener, wound);
        Assert.True(openerSound.isPlaying);
        Near(0.21f, opener.transform.position.x);
        Near(0.538f, opener.transform.position.y);
        Assert.True(first.Picker2.activeSelf);
        Engine.Run(0.8f);
        Near(2.1362f, first.Picker2.transform.position.x);

        // Picker2 on the wound turns off the wound's collider. After 1.3 s the wound hides, the
        // bone opening shows, Point1 moves from -5 to 0.86 and the camera zooms past 1.2.
        Drag(first.Picker2, wound);
        Assert.True(picker2Sound.isPlaying);
        Assert.False(wound.GetComponent<BoxCollider>().enabled);
        Engine.Run(1.3f);
        Assert.False(wound.activeSelf);
        Assert.True(second.BoneOpening.activeSelf);
        Near(0.86f, second.Point1.transform.position.x);
        Assert.True(cam.ZoomFactor > 1.2f);
        // After 6.5 s the zoom is back at 1, the balloons show and the next button has slid to x
        // 2.51.
        Engine.Run(6.5f);
        Near(1, cam.ZoomFactor);
        Assert.True(second.Baloons.activeSelf);
        Near(2.51f, second.NextButton.transform.position.x);
        Click(second.NextButton);
        Assert.Equal(11, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(10, GameManager.Instance.LevelId);
        // The loaded name is cleared so that BackButton's load of LevelSelection shows up as a new
        // value.
        Application.loadedLevelName = "";
        main.BackButton();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void BoneReplacementPlacesThreeFragmentsInOrderAndStraightensTheBone()
    {
        Clean();
        AudioSource toolSound = Sounds();
        BoneScript scene = Add<BoneScript>(Obj("BoneScript"));
        GameObject clamp = Box("Clamp", 0.18f, -4.13f);
        AudioSource clampSound = Voice(clamp, false);
        // The clamp has five Look children, and only the first starts active. The later checks
        // expect child 2 still hidden after a refused pick and child 4 active at the end.
        for (int i = 0; i < 5; i++) Obj("Look" + i, 0.18f, -4.13f, clamp, i == 0);
        BonePlucker p = Add<BonePlucker>(clamp);
        p.StarParticles = Obj("Stars");
        p.BoneHint = Obj("BoneHint", active: false);
        p.BoneAngel = Box("BoneAngel", -2.5f, 2.5f, colliderOn: false);
        AudioSource angleSound = Voice(p.BoneAngel, false);
        // The tray starts hidden at x -6 and is expected back at -6 after each of the first two
        // placements.
        p.Tray = Obj("Tray", -6, 0, active: false);
        GameObject[] fragments = new GameObject[3], points = new GameObject[3], bones = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Fragments i sit in the tray at y 1 - i, which gives 1, 0 and -1, and their target
            // points sit at x 1 on the same rows. Each fragment has a hidden Glow child, and each
            // placed bone starts hidden.
            fragments[i] = Box("NewBone" + (i + 1), -6, 1 - i, p.Tray, colliderOn: false);
            Obj("Glow", -6, 1 - i, fragments[i], false);
            points[i] = Box("BonePoint" + (i + 1), 1, 1 - i, active: false, colliderOn: false);
            fragments[i].transform.localScale = points[i].transform.localScale = new Vector3(0.6f, 0.6f, 1);
            bones[i] = Obj("Bone" + (i + 1), active: false);
        }
        p.NewBone1 = fragments[0];
        p.NewBone2 = fragments[1];
        p.NewBone3 = fragments[2];
        p.BonePoint1 = points[0];
        p.BonePoint2 = points[1];
        p.BonePoint3 = points[2];
        p.BonePoint4 = Obj("BonePoint4", active: false);
        p.Bone1 = bones[0];
        p.Bone2 = bones[1];
        p.Bone3 = bones[2];
        p.NextButton = Button("Next", 8, 3, scene.gameObject, "NextButton");
        p.Baloons = Obj("Balloons", active: false);
        Engine.Run(0.1f);

        // Taking the middle fragment first is refused: it stays, Look2 stays hidden and the clamp
        // returns to x 0.18.
        Engine.Drag(0.18f, -4.13f, -1.74f, 0, 1, 0);
        Assert.True(fragments[1].activeSelf);
        Assert.False(clamp.transform.GetChild(2).gameObject.activeSelf);
        Near(0.18f, clamp.transform.position.x);
        for (int i = 0; i < 3; i++)
        {
            // Each drag takes fragment i from x -1.74 to its point at x 1. That places the bone,
            // hides the fragment and the point, and plays the clamp sound once more without
            // leaving it playing.
            Engine.Drag(0.18f, -4.13f, -1.74f, 1 - i, 1, 1 - i);
            Assert.False(fragments[i].activeSelf);
            Assert.True(bones[i].activeSelf);
            Assert.False(points[i].activeSelf);
            Assert.Equal(i + 1, clampSound.timesPlayed);
            Assert.False(clampSound.isPlaying);
            Engine.Run(0.8f);
            if (i < 2) Near(-6, p.Tray.transform.position.x);
            if (i != 1) continue;
            // After two placements, a drag straight to the third point without fetching its
            // fragment must not show Bone3.
            Engine.Drag(0.18f, -4.13f, 1, -1);
            Assert.False(p.Bone3.activeSelf);
            Assert.True(fragments[2].activeSelf);
            Engine.Run(0.8f);
        }
        Assert.False(p.Tray.activeSelf);
        Assert.True(clamp.transform.GetChild(4).gameObject.activeSelf);
        Assert.True(p.BonePoint4.activeSelf);

        // The straightening drag ends on the bone angle at (-2.5, 2.5). It sets IsDone and turns
        // the angle to 17 degrees within 1.1 s.
        Engine.Drag(0.18f, -4.13f, -2.5f, 2.5f);
        Assert.True(p.IsDone);
        Assert.True(angleSound.isPlaying);
        Engine.Run(1.1f);
        Assert.False(angleSound.isPlaying);
        Near(17, p.BoneAngel.transform.rotation.eulerAngles.z);
        // Finishing shows the balloons, hides the clamp and slides next to x 2.64. Pressing next
        // saves level 12 with LevelId 11.
        Assert.True(p.Baloons.activeSelf);
        Assert.False(clamp.activeSelf);
        Assert.True(toolSound.isPlaying);
        Engine.Run(0.5f);
        Near(2.64f, p.NextButton.transform.position.x);
        Click(p.NextButton);
        Assert.Equal(12, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(11, GameManager.Instance.LevelId);
    }

    [Fact]
    public void StitchingRetractsPinsStitchesSixSegmentsAndWrapsFiveStrips()
    {
        Clean();
        AudioSource toolSound = Sounds();
        StitchingScene s = Add<StitchingScene>(Obj("StitchingScene"));
        s.Retracter1 = Button("Retracter1", 2, 0, s.gameObject, "OnRetracter1Click");
        // Retracter2's button starts off, so it cannot be used before Retracter1.
        s.Retracter2 = Button("Retracter2", -2, 0, s.gameObject, "OnRetracter2Click", buttonOn: false);
        s.pointer = Obj("Pointer", active: false);
        s.Background = Obj("Background", 5, 0);
        s.woundanim = Obj("WoundAnim", active: false);
        s.woundanim.AddComponent<Animator>().enabled = false;
        s.Wound2 = Obj("Wound2", active: false);
        s.Wound2.AddComponent<Animator>();
        GameObject wound = Box("Wound", 0, 2);
        DragPin pin = Pin(s.pointer, wound);
        s.Pin = pin.gameObject;

        // The needle waits off screen at y -8 and is expected to rise to -4 once the pin is done.
        GameObject needle = Box("Needle", 2.03f, -8);
        AudioSource needleSound = Voice(needle, false);
        NeedelScript n = Add<NeedelScript>(needle);
        pin.Bandage = needle;
        n.StarParticles = Obj("Stars");
        n.NeedelPoint = Obj("NeedelPoint", active: false);
        n.CloseWound = Obj("CloseWound");
        n.WoundS = Obj("WoundS", active: false);
        // Seven segments step down from y 1 by 0.5, and only the first starts active with its
        // collider on. Six are stitched, and the seventh ends up shown as the last one in view.
        for (int i = 0; i < 7; i++) Box("Segment" + i, -1.5f, 1 - 0.5f * i, n.WoundS, i == 0, i == 0).transform.localScale = new Vector3(0.4f, 0.4f, 1);
        GameObject bandage = Box("Bandage", 8, -3.133f, active: false);
        AudioSource bandageSound = Voice(bandage, false);
        BandageScript b = Add<BandageScript>(bandage);
        n.Bandage = bandage;
        b.StarParticles = Obj("BandageStars");
        b.BalloonParticles = Obj("Balloons", active: false);
        b.BandagePoint = Obj("BandagePoint", active: false);
        b.FinalScene = Obj("FinalScene", active: false);
        b.Bandages = Obj("Bandages", active: false);
        // Five strips step down from y 1.2 by 0.8, and again only the first starts active with its
        // collider on.
        for (int i = 0; i < 5; i++) Box("Strip" + i, 0, 1.2f - 0.8f * i, b.Bandages, i == 0, i == 0).transform.localScale = new Vector3(1, 0.3f, 1);
        Engine.Run(0.1f);
        Assert.False(GameManager.Instance.isScene);
        Assert.True(s.pointer.activeSelf);

        // The first click on Retracter2 comes before Retracter1. The retract sequence counts only
        // after Retracter1, followed by Retracter2 1 s later.
        Click(s.Retracter2);
        Click(s.Retracter1);
        Engine.Run(1f);
        Click(s.Retracter2);
        Engine.Run(0.9f);
        Near(0, s.Background.transform.position.x);
        Assert.True(s.Wound2.activeSelf);
        Assert.True(s.woundanim.GetComponent<Animator>().enabled);
        Near(-4, s.Pin.transform.position.y);

        // The pin is dropped on the wound, climbs to about y 4 within 0.5 s and, 8.5 s later, has
        // come down to 4.2 - 5 = -0.8.
        Drag(s.Pin, wound);
        Engine.Run(0.5f);
        Assert.InRange(s.Pin.transform.position.y, 3.8f, 4.2f);
        Engine.Run(8.5f);
        Near(4.2f - 5, s.Pin.transform.position.y);
        Near(-4, needle.transform.position.y);

        // A drag that ends beside any segment only sets the needle at (2.03, -3.53).
        Engine.Drag(2.03f, -4, 1, -4);
        Near(2.03f, needle.transform.position.x);
        Near(-3.53f, needle.transform.position.y);
        for (int i = 0; i < 6; i++)
        {
            // Each stitch plays the needle sound for under 1.1 s, then hides segment i and shows
            // segment i + 1.
            Drag(needle, n.WoundS.transform.GetChild(i).gameObject);
            Assert.True(needleSound.isPlaying);
            Engine.Run(1.1f);
            Assert.False(needleSound.isPlaying);
            Assert.False(n.WoundS.transform.GetChild(i).gameObject.activeSelf);
            Assert.True(n.WoundS.transform.GetChild(i + 1).gameObject.activeSelf);
        }
        // After six stitches, the needle hides and the bandage appears, sliding in to x 2.4.
        Assert.False(needle.activeSelf);
        Assert.True(bandage.activeSelf);
        Engine.Run(0.8f);
        Near(2.4f, bandage.transform.position.x);

        for (int i = 0; i < 5; i++)
        {
            GameObject strip = b.Bandages.transform.GetChild(i).gameObject;
            // Each wrap grows the strip's y scale from 0.3 to above 0.9 within 2.1 s and then
            // enables the next strip's collider.
            Drag(bandage, strip);
            Assert.True(bandageSound.isPlaying);
            Engine.Run(2.1f);
            Assert.False(bandageSound.isPlaying);
            Assert.True(strip.transform.localScale.y > 0.9f);
            if (i < 4) Assert.True(b.Bandages.transform.GetChild(i + 1).GetComponent<BoxCollider>().enabled);
        }
        // The fifth strip shows the final scene and the balloons and hides the bandage. The back
        // and next handlers then load LevelSelection and SmilyFace.
        Assert.True(b.FinalScene.activeSelf);
        Assert.True(b.BalloonParticles.activeSelf);
        Assert.False(bandage.activeSelf);
        s.onbackbuttonclick();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        s.onnextbuttonclick();
        Assert.Equal("SmilyFace", Application.loadedLevelName);
    }
}
