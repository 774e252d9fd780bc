using UnityEngine;

public class existTime : MonoBehaviour
{
    public float eTime = 2f;
    // Start is called before the first frame update
    void Start()
    {
        // eTime can still be set right after AddComponent, because Start runs later.
        Destroy(this.gameObject, eTime);
    }
}
