using UnityEngine;
using Xunit;
using static Scene;
using static Scenes;

public class HeartStageTests
{
    static AudioSource ToolSound() { return SoundEffectHelper.Instance.GetComponent<AudioSource>(); }

    [Fact]
    public void CheckUpTakesEachToolInTurnAndNextSavesStageTwo()
    {
        Clean();
        CheckUpScene s = BuildCheckUp();
        Engine.Run(0.5f);
        GameObject cloth = s.gpTools[0].transform.GetChild(0).gameObject;
        Miss(cloth);
        Assert.True(s.gpTools[0].activeSelf);
        Drag(cloth, s.pointer);
        Assert.False(s.pointer.activeSelf);
        Assert.Equal("character", s.character1.GetComponent<tk2dSprite>().spriteName);
        Assert.False(s.gpTools[0].activeSelf);
        Assert.True(s.gpTools[1].activeSelf);
        Assert.Equal(1, ToolSound().timesPlayed);

        Click(s.cap);
        Assert.False(s.cap.activeSelf);
        Assert.True(s.picker.GetComponent<BoxCollider>().enabled);
        Assert.True(s.cotton.GetComponent<ScaleUpDown>().enabled);
        Drag(s.picker, s.cotton);
        Assert.False(s.cotton.activeSelf);
        Assert.Equal("picker2", s.picker.GetComponent<tk2dSprite>().spriteName);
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
        s.injectionPerform.SendMessage("ShowNextTool");
        Assert.True(s.gpTools[3].activeSelf);

        Drag(s.oxyWire, s.oxyPointer);
        Engine.Run(1.2f);
        Vector3 rest = s.oxyWire.transform.position;
        Engine.Run(2.5f);
        Near(rest.x, s.oxyWire.transform.position.x);
        Assert.False(s.nextButton.activeSelf);
        Engine.Run(1f);
        Assert.True(s.oxyWire.transform.position.x < rest.x - 0.3f);
        Assert.True(s.Balloons.activeSelf);

        PlayerPrefs.SetInt("GameLevel", 1);
        Click(s.nextButton);
        Assert.Equal(2, PlayerPrefs.GetInt("GameLevel"));
        Assert.Equal(1, GameManager.Instance.LevelId);
        Assert.Equal(0, GameManager.Instance.ToolCounter);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }
}
