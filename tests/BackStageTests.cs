using UnityEngine;
using Xunit;
using static Scene;
using static Scenes;

public class BackStageTests
{
    [Fact]
    public void XrayNextRaisesTheSavedStageToSixAndKeepsAHigherOne()
    {
        // The stub engine keeps its objects, clock and invokes in static lists shared by every
        // test, so each test starts from Clean().
        Clean();
        BackBoneXray xray = Add<BackBoneXray>(Obj("BackBoneXray"));
        GameObject next = Button("Next", 3, 3, xray.gameObject, "onnextbuttonclick");
        Engine.Frame();
        Assert.True(GameManager.Instance.isScene);
        Assert.Contains("BackBone Xray Scene", Log.ToString());
        GameManager.Instance.ToolCounter = 3;
        // The Next button is pressed, the pointer is moved off it, and the pointer is released
        // with no frame in between. The assertions require that this does nothing: nothing is
        // saved and no level loads.
        Engine.Press(3, 3);
        Engine.Frame();
        Engine.Move(3, 1);
        Engine.Release();
        Assert.Equal(0, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal("", Application.loadedLevelName);
        // A full click saves stage 6, sets LevelId to 5 and resets the tool counter from 3 to 0.
        Click(next);
        Assert.Equal(6, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(5, GameManager.Instance.LevelId);
        Assert.Equal(0, GameManager.Instance.ToolCounter);
        Assert.Equal("LevelSelection", Application.loadedLevelName);

        // With 9 already saved, Next keeps 9, so the saved stage only ever rises.
        PlayerPrefs.SetInt("GameLevel", 9);
        Add<BackBoneXray>(Obj("BackBoneXray")).onnextbuttonclick();
        Assert.Equal(9, PlayerPrefs.GetInt("GameLevel"));
        // The level name is cleared so the back button's load can be seen afresh.
        Application.loadedLevelName = "";
        Add<BackBoneXray>(Obj("BackBoneXray")).onbackbuttonclick();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void BackTreatmentArmsItsToolsByTheCapsAndInjectsAtTheDot()
    {
        Clean();
        AudioSource toolSound = Sounds();
        BackTreatment s = Add<BackTreatment>(Obj("BackTreatment"));
        s.BottleCap = Button("BottleCap", -3, 2, s.gameObject, "OnBottleCapClick");
        s.InjectionBottleCap = Button("InjectionBottleCap", 3, 2, s.gameObject, "OnInjectionBottleCapClick");
        s.Plucker = Box("Plucker", -3, -3, colliderOn: false);
        s.Plucker.AddComponent<Animator>().enabled = false;
        s.Injection = Box("Injection", 0, -3.92f, colliderOn: false);
        s.Injection.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        s.Injection.AddComponent<Animator>().enabled = false;
        AudioSource injectionSound = Voice(s.Injection, false);
        InjectionDrag drag = Add<InjectionDrag>(s.Injection);
        Obj("Body", 0, -3.92f, s.Injection);
        Obj("Liquid", 0, -3.92f, s.Injection);
        // The plunger starts at local y -0.58, which is its world y of -4.5 minus the injection's
        // -3.92.
        GameObject plunger = Obj("Plunger", 0, -4.5f, s.Injection);
        drag.StarParticles = Obj("Stars");
        drag.BalloonParticles = Obj("Balloons", active: false);
        drag.InjectionDot = Box("InjectionDot", -1, -1, active: false);
        drag.NextButton = Button("Next", 3, 3, s.gameObject, "onnextbuttonclick");
        drag.NextButton.SetActive(false);
        // 0.1 s is 6 frames at the fixed 1/60 s step.
        Engine.Run(0.1f);
        Assert.True(GameManager.Instance.isScene);

        // The injection's collider is still off, so this click catches nothing and the dot stays
        // hidden.
        Click(s.Injection);
        Assert.False(drag.InjectionDot.activeSelf);
        // Opening the bottle cap arms the plucker, turning on its animator and collider. The
        // injection cap then starts the injection's animator.
        Click(s.BottleCap);
        Assert.False(s.BottleCap.activeSelf);
        Assert.True(s.Plucker.GetComponent<Animator>().enabled);
        Assert.True(s.Plucker.GetComponent<BoxCollider>().enabled);
        Click(s.InjectionBottleCap);
        Assert.True(s.Injection.GetComponent<Animator>().enabled);

        // A drag that misses the dot: after 0.6 s the injection is back at (0, -3.92) at scale
        // 0.7.
        Engine.Drag(0, -3.92f, 2, -3.92f);
        Engine.Run(0.6f);
        Near(0, s.Injection.transform.position.x);
        Near(-3.92f, s.Injection.transform.position.y);
        Near(0.7f, s.Injection.transform.localScale.x);
        // While the injection is held the dot shows. A release over the dot leaves the injection
        // at (-0.95, -3.14) and starts its sound.
        Engine.Press(0, -3.92f);
        Engine.Frame();
        Assert.True(drag.InjectionDot.activeSelf);
        Engine.Move(-1, -1);
        Engine.Frame();
        Engine.Release();
        Near(-0.95f, s.Injection.transform.position.x);
        Near(-3.14f, s.Injection.transform.position.y);
        Assert.True(injectionSound.isPlaying);
        // The injection is still shown at 0.9 s and gone by 1.1 s, with the plunger pushed up to
        // local y 0.43. The Next button, balloons and tool sound then appear.
        Engine.Run(0.9f);
        Assert.True(s.Injection.activeSelf);
        Engine.Run(0.2f);
        Near(0.43f, plunger.transform.localPosition.y);
        Assert.False(s.Injection.activeSelf);
        Assert.False(injectionSound.isPlaying);
        Assert.True(drag.NextButton.activeSelf);
        Assert.True(drag.BalloonParticles.activeSelf);
        Assert.True(toolSound.isPlaying);

        Click(drag.NextButton);
        Assert.Equal(7, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(6, GameManager.Instance.LevelId);
    }

    [Fact]
    public void BackboneSurgeryRetractsClampsTakesTheBoneStitchesAndBandages()
    {
        Clean();
        AudioSource toolSound = Sounds();
        BackBoneSurgery s = Add<BackBoneSurgery>(Obj("BackBoneSurgery"));
        s.Retracter1 = Button("Retracter1", 2, 0, s.gameObject, "OnRetracter1Click");
        // Retracter2 starts with its button off, so the first click on it leaves it in place at x
        // -2.
        s.Retracter2 = Button("Retracter2", -2, 0, s.gameObject, "OnRetracter2Click", buttonOn: false);
        s.pointer = Obj("Pointer", 2, 0);
        s.Backview2 = Obj("Backview2", 10, 0, active: false);
        s.woundanim = Obj("WoundAnim", active: false);
        for (int i = 0; i < 5; i++) Obj("WoundFrame" + i, parent: s.woundanim);
        s.Wound2 = Obj("Wound2", active: false);
        s.Wound2.AddComponent<Animator>();
        s.Rods = Obj("Rods");
        s.screwAfterTightening = Obj("Screw");
        GameObject bone = Box("BoneToExtract", -0.682143f, -1.024047f);
        GameObject wound = Box("Wound", 0, 1);

        DragClamp clamp = Add<DragClamp>(TrayTool("Clamp", -4.0211f, 0, out GameObject clampPicked));
        clamp.ClampAfterPick = clampPicked;
        clamp.Pointer = s.pointer;
        clamp.BoneToEXtract = bone;
        clamp.UpperBone = Obj("UpperBone");
        clamp.LowerBone = Obj("LowerBone");
        clamp.UpperClamp = Obj("UpperClamp");
        clamp.LowerClamp = Obj("LowerClamp");
        clamp.Toolparticle = Obj("ClampParticle");
        DragTongs tongs = Add<DragTongs>(TrayTool("Tongs", -8, 0.5f, out GameObject tongsPicked));
        clamp.Tongs = tongs.gameObject;
        tongs.TongsAfterPick = tongsPicked;
        tongs.TongsWithBone = Obj("TongsWithBone", parent: tongs.gameObject, active: false);
        tongs.Pointer = s.pointer;
        tongs.BoneToExtract = bone;
        tongs.Tray = Obj("Tray", 0, -8);
        tongs.FusionBone = Obj("FusionBone", 0, 8);
        tongs.Toolparticle = Obj("TongsParticle", active: false);
        DragPin pin = Pin(s.pointer, wound);
        s.Pin = pin.gameObject;
        GameObject pinPicked = pin.PinAfterPick;
        DragBandage bandage = Add<DragBandage>(TrayTool("Bandage", -8, 1.5f, out GameObject bandagePicked));
        pin.Bandage = bandage.gameObject;
        bandage.BandageAfterPick = bandagePicked;
        bandage.Pointer = s.pointer;
        bandage.WoundPart = wound;
        bandage.BandageApply = Obj("BandageApply", 0, 2);
        bandage.BandageApply.transform.localScale = new Vector3(1, 0, 1);
        bandage.NextButton = Button("Next", 8, 3, s.gameObject, "onnextbuttonclick");
        bandage.ToolParticle = Obj("BandageParticle");
        bandage.BaloonParticle = Obj("Balloons", active: false);
        Engine.Run(0.1f);

        Click(s.Retracter2);
        Engine.Run(0.5f);
        Near(-2f, s.Retracter2.transform.position.x);
        // Retracter1 reaches x 6 within a second and shows the pointer, and only then does
        // Retracter2 respond.
        Click(s.Retracter1);
        Engine.Run(1f);
        Near(6f, s.Retracter1.transform.position.x);
        Assert.True(s.pointer.activeSelf);
        Click(s.Retracter2);
        Assert.True(s.Backview2.activeSelf);
        // The rods and screw are hidden within a second. By 2.4 s the second back view has come
        // from x 10 to 0, and the pin waits at y -4.
        Engine.Run(1f);
        Assert.False(s.Rods.activeSelf);
        Assert.False(s.screwAfterTightening.activeSelf);
        Engine.Run(1.4f);
        Near(0, s.Backview2.transform.position.x);
        Assert.True(s.Wound2.activeSelf);
        Assert.False(s.woundanim.transform.GetChild(4).gameObject.activeSelf);
        Near(-4f, s.Pin.transform.position.y);

        // A drag that misses leaves the clamp's mesh showing and its picked form hidden.
        Miss(clamp.gameObject, 1, 0);
        Assert.True(clamp.GetComponent<MeshRenderer>().enabled);
        Assert.False(clampPicked.activeSelf);
        Drag(clamp.gameObject, bone);
        Engine.Run(1.1f);
        Near(-0.682143f, clamp.transform.position.x);
        Near(-1.024047f, clamp.transform.position.y);
        Engine.Run(1f);
        Near(-0.6f, clamp.UpperBone.transform.position.y);
        // The lower clamp turns by -5 degrees about z; eulerAngles adds 360 to negative angles, so
        // it reads 355.
        Near(355f, clamp.LowerClamp.transform.rotation.eulerAngles.z);
        Near(-4f, tongs.transform.position.y);

        // The tongs take the bone at once. Within 2.5 s the tray is raised, the tongs slide off to
        // x -8 and are destroyed, so they compare equal to null.
        Drag(tongs.gameObject, bone);
        Assert.False(bone.activeSelf);
        Assert.True(tongs.TongsWithBone.activeSelf);
        Engine.Run(2.5f);
        Near(-4.09f, tongs.Tray.transform.position.y);
        Near(-8f, tongs.transform.position.x);
        Near(-4f, tongs.FusionBone.transform.position.y);
        Assert.True(tongs == null);
        Assert.Same(SoundEffectHelper.Instance.ToolSound, toolSound.clip);

        Drag(pin.gameObject, wound);
        Engine.Run(0.6f);
        Near(-0.04176885f, pin.transform.position.x);
        Assert.InRange(pin.transform.position.y, 3.3f, 3.72368f);
        Assert.True(pinPicked.GetComponent<Animator>().enabled);
        // About 9 s after the pin lands it has moved 5 down from its top y of 3.72368 and off to x
        // -8, and the bandage has come up to y -4.
        Engine.Run(8.4f);
        Near(3.72368f - 5f, pin.transform.position.y);
        Near(-8f, pin.transform.position.x);
        Near(-4f, bandage.transform.position.y);
        Assert.True(pin == null);

        // After 4.2 s the bandage cover's y-scale has grown from 0 to 1 and Next has moved from x
        // 8 to 2.47. Click reads that new position.
        Drag(bandage.gameObject, wound);
        Engine.Run(4.2f);
        Near(1f, bandage.BandageApply.transform.localScale.y);
        Near(2.47f, bandage.NextButton.transform.position.x);
        Assert.True(bandage.BaloonParticle.activeSelf);
        Click(bandage.NextButton);
        // The last stage saves 8, sets LevelId to 7 and loads LastScene instead of the map.
        Assert.Equal(8, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(7, GameManager.Instance.LevelId);
        Assert.Equal("LastScene", Application.loadedLevelName);
    }
}
