/*
 * Plays all audio through three AudioSources: background music, one-shot effects, and a separate
 * source that callers such as the pouring step stop and re-volume themselves. Instance finds the
 * first SoundManager in the loaded scenes on first access and caches it. Start keeps one object
 * tagged SoundManager alive across scene loads and destroys any later copy. Callers choose one of
 * the clip fields and pass it to the matching Play method.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    private static SoundManager instance;

    public AudioSource BGM;
    public AudioSource oneshot;
    /// <summary>
    /// Kept apart from oneshot so its volume can change and it can be stopped without cutting off
    /// other effects.
    /// </summary>
    public AudioSource snoringOneShot;
    public AudioClip mainBGM;
    public AudioClip gameName;
    public AudioClip letsStart;
    public AudioClip story1;
    public AudioClip story2;
    public AudioClip story3;
    public AudioClip  popCorn;
    public AudioClip pouringSound;
    public AudioClip smsBGM;

    public AudioClip ovenbtnSound;
    public AudioClip ovenbtncloseSound;
    public AudioClip ovenbtnOpenSound;
    public AudioClip stickHit;

    public AudioClip cupCakeBGM;
    public AudioClip cupCakeVoiceOver;
    public AudioClip afterPopupCupcake;
    public AudioClip afterSelectingTopping;

    public AudioClip roomCleanBGM;
    public AudioClip roomCleanStartVoiceOver;
    public AudioClip roomCleanGirlDialogue1;
    public AudioClip roomCleanGirlDialogue2;
    public AudioClip roomCleanBoyDialogue1;
    public AudioClip roomCleanBoyDialogue2;

    public AudioClip joggingDressupBGM;
    public AudioClip joggingDressupStartVoiceOver;
    public AudioClip superb;
    public AudioClip wonderful;
    public AudioClip awesome;
    public AudioClip beautiful;

    public AudioClip washingStartVoiceOver;
    public AudioClip machineSound;
    public AudioClip machineDoor;
    public AudioClip afterliftVoiceOver;
    public AudioClip washingGirlDialogue1;
    public AudioClip washingGirlDialogue2;

    public AudioClip washingBoyDialogue1;
    public AudioClip washingBoyDialogue2;
    public AudioClip washingGirlCall1;
    public AudioClip washingGirlCall2;
    public AudioClip washingGirlCall3;

    public AudioClip cinemaBGM;
    public AudioClip cinemeStartVoiceOver;
    public AudioClip snoringSound;

    public AudioClip dateDressupBGM;
    public AudioClip dateDressupVoiceOver;

    public AudioClip lastSceneBGM;
    public AudioClip lastSeen1stVoiceOver;
    public AudioClip lastSeen2ndVoiceOver;

    public AudioClip sparkles;
    public AudioClip congratulations;
    public AudioClip mobileBell;
    public AudioClip click;
    public AudioClip giftOpeningSound;

    public AudioClip ohNo;
    public AudioClip mixerSound;

    private SoundManager()
    {
    }

    public static SoundManager Instance
    {
        get
        {
            // The lookup is lazy and returns null if no SoundManager exists in the loaded scenes.
            if (instance == null)
            {
                instance = FindObjectOfType<SoundManager>();
            }

            return instance;
        }
    }
    void Start()
    {
        // Counts by tag, so every copy must carry the SoundManager tag. When a newly loaded scene
        // brings a second copy, that copy sees two and destroys itself.
        if (GameObject.FindGameObjectsWithTag("SoundManager").Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Play_BGM(AudioClip clip)
    {
        // Swapping the clip and calling Play restarts the music from the beginning.
        BGM.clip = clip;
        BGM.Play();
    }

    public void Play_OneShot(AudioClip clip)
    {
        // Stopping first cuts off any effect still playing, so only the newest one-shot is heard
        // on this source.
        oneshot.Stop();
        oneshot.PlayOneShot(clip);
    }
    public void Play_Snoring_OneShot(AudioClip clip)
    {
        snoringOneShot.Stop();
        snoringOneShot.PlayOneShot(clip);
    }

    public void MuteSounds()
    {
        // Muting leaves playback running, so UnMuteSounds resumes at the current point.
        BGM.mute = true;
        oneshot.mute = true;
        snoringOneShot.mute = true;
    }
    public void UnMuteSounds()
    {
        BGM.mute = false;
        oneshot.mute = false;
        snoringOneShot.mute = false;

    }
}
