using UnityEngine;

public class MusicControllar : MonoBehaviour

{

    public static MusicControllar Instance;

    void Awake()
    {
        InstantiateController();
    }

    void InstantiateController()
    {
        // The first instance survives scene loads. Any later copy destroys its whole GameObject,
        // so only one persists.
        if (Instance == null)
        {
            Instance = this;

            // Makes sure this instance isn't removed if a level restarts
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }
}
