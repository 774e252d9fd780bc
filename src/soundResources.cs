/*
 * Plays short clips loaded from Resources under sounds/ and keeps the on/off setting saved in
 * PlayerPrefs key Sound in step with the bg music source and the on and off button objects. play
 * plays a clip only when Sound is 1, OnBtnSoundClick flips the setting, and the two Change methods
 * reapply the saved value.
 */
using UnityEngine;

public class soundResources : SingletonMonoBehavior<soundResources> {
    private AudioClip clip;
    public AudioSource bg;
    public GameObject on;
    public GameObject off;

    public void play(string str) {
        // clip is replaced even while sound is off, so a later PlayAudioClip call plays the last
        // clip requested.
        clip = (AudioClip)Resources.Load("sounds/" + str, typeof(AudioClip));
        // Sound defaults to 1 when unset, as in ChangeBgVolume and ChangeBtnState.
        if (PlayerPrefs.GetInt("Sound", 1) == 1) {
            PlayAudioClip();
        }
    }

    public void PlayAudioClip() {
        if (clip == null) {
            Debug.LogError("clip == null");
            return;
        }
        // One AudioSource is reused, so a new sound cuts off the one still playing.
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        if (audio == null) {
            audio = gameObject.AddComponent<AudioSource>();
        }

        audio.clip = clip;
        audio.Play();
    }

    public void OnBtnSoundClick() {
        // The toggle direction comes from gameManage.soundState, not from PlayerPrefs, so both
        // must hold the same value; gameManage.Start sets it from the saved setting.
        if (gameManage.soundState == 1) {
            gameManage.soundState = 0;
            on.SetActive(false);
            off.SetActive(true);

            PlayerPrefs.SetInt("Sound", 0);

            bg.enabled = false;
        } else {
            gameManage.soundState = 1;
            on.SetActive(true);
            off.SetActive(false);

            PlayerPrefs.SetInt("Sound", 1);

            bg.enabled = true;
        }
    }

    /// <summary>
    /// 改变背景音量
    /// </summary>
    public void ChangeBgVolume() {
        // A saved value other than 0 or 1 matches neither branch and leaves bg unchanged.
        if (PlayerPrefs.GetInt("Sound", 1) == 0) {
            bg.enabled = false;
            return;
        }
        if (PlayerPrefs.GetInt("Sound", 1) == 1) {
            bg.enabled = true;
            return;
        }
    }
    public void ChangeBtnState(){
        if (PlayerPrefs.GetInt("Sound", 1) == 0) {
            on.SetActive(false);
            off.SetActive(true);
            return;
        }

        if (PlayerPrefs.GetInt("Sound", 1) == 1) {
            on.SetActive(true);
            off.SetActive(false);
            return;
        }
    }
}
