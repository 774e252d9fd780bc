using UnityEngine;

public class FxSound : MonoBehaviour
{
    public AudioSource sound;
    // Start is called before the first frame update
    void Start()
    {
        sound = this.gameObject.GetComponent<AudioSource>();
        // Sound defaults to 1 when unset, so effects play on a fresh save.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            sound.Play();
        }
    }
}
