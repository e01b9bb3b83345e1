/*
 * Holds game-wide flags and counters in one lazily created object that every script reaches
 * through Instance. It is a plain class, so its values stay in memory across scene loads, and
 * nothing here saves them.
 */
using UnityEngine;

public class GameManager {

    static GameManager instance;
    public int Home;
    public bool Cp;
    public bool stictch;
    public int point;
    public int level;

    public bool level1;
    public bool level2;
    public bool level3;
    public bool level4;
    public bool level5;
    public bool level6;
    public bool level7;

    public bool replay;
    public bool Cotton;

    public int characterID;
    public int stagesUnlocked;
    public int StageSelected;
    public int SaveplayerPrefs;
    public int WoundCounter;
    public int ToolCounter;

    public int LevelId;

    public bool isMute;
    public bool isShowAd;

    public bool isCP;
    public bool isDental;

    /// <summary>
    /// DragPin reads this to choose its snap height, and StitchingScene sets it to false.
    /// </summary>
    public bool isScene;
    public bool isXrayDone;

    public bool isInjection;
    public bool isInjectionComplete;

    GameManager()
    {


    }
    
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
