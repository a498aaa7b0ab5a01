using UnityEngine;

/// <summary>
/// Per-scene level settings reached through the static instance.
/// </summary>
public class ThisLevelManager : MonoBehaviour
{
    public static ThisLevelManager instance;


    //For Level Manager
    public string ThisStagelevel;
    public string ThisLevel;
    public string NextLevel;
    public int MusicIndex;

    public int Zombies;
    public int Shoots;

    void Awake()
    {
        // The first instance wins; any later one destroys its whole GameObject, so keep nothing
        // else on that object.
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
