using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource soundSource;

    private void OnEnable()
    {
        // Music follows the player setting each time this is enabled.
        musicSource.enabled = !PlayerProgress.DisableMusic;
    }

    public void PlayMusic(AudioClip clip, bool loop = true)
    {
        musicSource.clip = clip;
        musicSource.loop = loop;

        // Clip and loop are stored even when music is disabled, so they are set if music is turned
        // back on later.
        if (PlayerProgress.DisableMusic)
            return;

        musicSource.Play();
    }

    public static SoundManager instance = null;

    private IEnumerator FadeMusic(float waitTime)
    {
        musicSource.volume = 0;
        yield return new WaitForSecondsRealtime(waitTime);

        // Raises volume by 0.1 every 0.2 real seconds, so a full fade-in from 0 takes about 2
        // seconds. Realtime waits keep the fade running even when time scale is 0.
        while (musicSource.volume < 1)
        {
            musicSource.volume += 0.1f;
            yield return new WaitForSecondsRealtime(0.2f);
        }
    }

    private void Awake()
    {
        //Check if instance already exists
        if (instance == null)

            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
            Destroy(gameObject);

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySingle(AudioClip clip, float volume = 1f, bool looping = false)
    {
        if (PlayerProgress.DisableSound)
            return;

        soundSource.PlayOneShot(clip, volume);
        if (looping)
            StartCoroutine(FadeMusic(clip.length));
    }

    [SubclassSelector(typeof(SoundId))]
    public void PlayDefaultSound(int soundIndex)
    {
        PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[(SoundId)soundIndex], 1f, false);
    }

}
