/*
 * Singleton sound player built on SoundManager, which supplies PlaySingle and the soundEnabled
 * field. The sound on/off choice is saved in PlayerPrefs. Awake keeps the first instance, destroys
 * duplicates, restores the saved setting and keeps the object across scene loads. Instance creates
 * a bare GameObject when none exists yet.
 */
using UnityEngine;

public class AudioManager : SoundManager
{
    private static AudioManager instance;

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                // AddComponent runs Awake at once, and Awake already sets instance. GetComponent
                // then returns that same component.
                GameObject gameObject = new GameObject();
                gameObject.AddComponent<AudioManager>();
                instance = gameObject.GetComponent<AudioManager>();
            }
            return instance;
        }
    }

    [SerializeField] private AudioClip click;
    [SerializeField] private AudioClip square;

    [SerializeField] private AudioClip[] numbers;
    [SerializeField] private AudioClip numbersTenUp;

    [SerializeField] private AudioClip gameover;


    private const string soundKey = "sound_enabled";

    private static bool SoundIsOnSetting
    {
        // Stored as an int. The default of 1 means sound is on when the key has never been
        // written.
        get { return PlayerPrefs.GetInt(soundKey, 1) == 1; }
        set { PlayerPrefs.SetInt(soundKey, value ? 1 : 0); }
    }

    public bool SoundEnabled
    {
        get { return soundEnabled; }

        set
        {
            // PlayerPrefs is written only when the value actually changes.
            if (value != soundEnabled)
            {
                soundEnabled = value;
                SoundIsOnSetting = soundEnabled;
            }
        }
    }

    public void Number(int value)
    {
		if(value< 10) {
			// Values 0–9 index the numbers array, clamped to its last clip: with 5 clips, value 7
			// plays numbers[4]. Values of 10 and up play numbersTenUp.
			var clipIndex = value < numbers.Length ? value : numbers.Length - 1;
			PlaySingle (numbers [clipIndex]);
		} else {
			PlaySingle (numbersTenUp);
		}

    }

    public void Button()
    {
        PlaySingle(click);
    }

    public void ButtonFail() {

    }

    public void Remove()
    {
    }

    public void Revert()
    {
    }

    public void Bonus()
    {
    }

    public void Gameover()
    {
        PlaySingle(gameover);
    }


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // The return skips loading settings and DontDestroyOnLoad for the duplicate that is
            // being removed.
            Destroy(gameObject);
            return;
        }

        soundEnabled = SoundIsOnSetting;

        DontDestroyOnLoad(gameObject);
    }
}
