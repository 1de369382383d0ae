/*
 * Keeps one global sound player that adds three audio sources to its own object on wake-up: one
 * for cell clicks, one for buttons and one looping background track. Start restores the saved
 * on/off state through IsPlaySound. That setter saves the state, stops every source when sound is
 * turned off and starts the background music when it is turned on. PlayMusic returns at once while
 * sound is off.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    public static MusicManager Instance;

    AudioSource cellSource;
    AudioSource btnSource;
    AudioSource bgmSource;

    /// <summary>
    /// Starts as true and is replaced in Start by the saved state.
    /// </summary>
    private bool isPlaySound = true;
    public bool IsPlaySound
    {
        get
        {
            return isPlaySound;
        }
        set
        {
            isPlaySound = value;
            // Saves 1 for on and 0 for off, which is what the == 1 test in Start expects.
            GameData.SetSoundState(isPlaySound ? 1 : 0);
            if(!isPlaySound)
            {
                cellSource.Stop();
                btnSource.Stop();
                bgmSource.Stop();
            }
            else
            {
                PlayMusic(SoundType.SoundType_bgm);
            }
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Assigned in Awake, which Unity runs before any Start, so other objects can reach
        // Instance from their Start.
        Instance = this;
        cellSource = gameObject.AddComponent<AudioSource>();
        btnSource = gameObject.AddComponent<AudioSource>();
        bgmSource = gameObject.AddComponent<AudioSource>();
        // Only the background source loops; the click source plays its clip once.
        bgmSource.loop = true;
    }
    public void PlayMusic(SoundType type)
    {
        if (!isPlaySound)
            return;

        switch (type)
        {
            case SoundType.SoundType_cell:
                AudioClip ac = Resources.Load<AudioClip>("sound/click");
                cellSource.clip = ac;
                cellSource.Play();
                break;
            case SoundType.SoundType_btn:
                break; 
            case SoundType.SoundType_refresh:
                break;

            case SoundType.SoundType_bgm:
                // Skips reloading while the track is already playing, so turning sound on again
                // does not restart the music.
                if(!bgmSource.isPlaying)
                {
                    AudioClip bc = Resources.Load<AudioClip>("sound/bgm_1");
                    bgmSource.clip = bc;
                    bgmSource.Play();
                }
                break;
        }
    }
	// Use this for initialization
	void Start () {
		//按上次保存的声音开关播放背景音乐
		IsPlaySound = GameData.GetSoundState() == 1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
