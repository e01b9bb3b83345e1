/*
 * Checks each surgery scene's stage progression rules, the single-instance rule of the sound
 * helper, and the map shown for a fresh save. Check preloads ToolCounter, runs one scene action on
 * a fresh object, and then requires the saved stage, a reset counter and the scene that was
 * loaded.
 */
using System;
using UnityEngine;
using Xunit;
using static Scene;
using static Scenes;

public class RulesTests
{
    static void Check(Action<GameObject> click, int level, string scene)
    {
        // Starting at 2 proves that the action resets the counter to 0 rather than leaving it
        // alone.
        GameManager.Instance.ToolCounter = 2;
        click(Obj("Scene"));
        Assert.Equal(level, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(0, GameManager.Instance.ToolCounter);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void NextNeverLowersAHigherSavedStageAndPreviousStartsTheToolsOver()
    {
        Clean();
        // Stage 12 is above any stage these scenes save, so each Next must keep 12 while still
        // loading its scene.
        PlayerPrefs.SetInt("GameLevel", 12);
        Check(go => go.AddComponent<CheckUpScene>().NextScene(), 12, "LevelSelection");
        Check(go => go.AddComponent<SkinCuttingScene>().NextScene(), 12, "LevelSelection");
        Check(go => go.AddComponent<SkinJoiningScene>().NextScene(), 12, "LastScene");
        Check(go => go.AddComponent<BackTreatment>().onnextbuttonclick(), 12, "LevelSelection");
        Check(go => go.AddComponent<BackBoneSurgery>().onnextbuttonclick(), 12, "LastScene");
        // NextButton on OperationMain and BoneScript must also keep 12, and must leave LevelId at
        // 11.
        GameManager.Instance.ToolCounter = 0;
        Obj("Scene").AddComponent<OperationMain>().NextButton();
        Obj("Scene").AddComponent<BoneScript>().NextButton();
        Assert.Equal(12, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(11, GameManager.Instance.LevelId);

        // Previous keeps the saved stage and resets the tools. From the first scene of a chain it
        // goes to the map; otherwise it goes to the scene before.
        Check(go => go.AddComponent<CheckUpScene>().PreviousScene(), 12, "LevelSelection");
        Check(go => go.AddComponent<HeartReplaceScene>().PreviousScene(), 12, "LevelSelection");
        Check(go => go.AddComponent<RibsJoiningScene>().PreviousScene(), 12, "HeartReplaceScene");
        Check(go => go.AddComponent<SkinJoiningScene>().PreviousScene(), 12, "RibsJoiningScene");
    }

    [Fact]
    public void ASecondSoundHelperIsRefusedAndANewSceneGetsItsOwn()
    {
        Clean();
        AudioSource first = Sounds();
        // The second helper is refused with a logged error after a frame, and the first helper
        // keeps playing sounds.
        Sounds();
        Engine.Frame();
        Assert.Contains("Multiple instances of SoundEffectsHelper", Log.ToString());
        SoundEffectHelper.Instance.ToolCompletionSound();
        Assert.True(first.isPlaying);

        // After a scene load, a newly added helper becomes the instance that plays sounds.
        Application.LoadLevel("BoneScene");
        AudioSource next = Sounds();
        Engine.Frame();
        SoundEffectHelper.Instance.StageCompletionSound();
        Assert.True(next.isPlaying);
    }

    [Fact]
    public void AFreshSaveLeavesTheMapLockedButForTheSceneStageOne()
    {
        Clean();
        // With nothing saved, only button 0 loads a scene, checkUpScene, even though its lock is
        // shown; the glow settles at y 5 and the background at x 0.
        LevelSelection map = BuildMap();
        Engine.Run(1f);
        Near(5, map.Glow.transform.position.y);
        Near(0, map.Background.transform.position.x);
        Assert.True(map.Locks.transform.GetChild(0).gameObject.activeSelf);
        Click(map.Buttons.transform.GetChild(1).gameObject);
        Assert.Equal("", Application.loadedLevelName);
        Click(map.Buttons.transform.GetChild(0).gameObject);
        Assert.Equal("checkUpScene", Application.loadedLevelName);
    }
}
