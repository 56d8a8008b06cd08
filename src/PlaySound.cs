/*
 * Plays clips through SoundManager, either directly or by looking up an integer id in
 * DataManager's default sounds, and calls the tutorial's HlDelay(0.4f).
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    public void PlaySingle(UnityEngine.AudioClip clip) {
        SoundManager.instance.PlaySingle(clip, 1f, false);
    }

    [SubclassSelector(typeof(SoundId))]
    public void PlayDefaultSound(int soundId)
    {
        PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[(SoundId)soundId]);
    }

    public void Btn_SetOrlayer()  {
    	TutController._tutorial.HlDelay(0.4f);
    }
}
