using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroyPlatform : SingletonMonoBehavior<destroyPlatform>
{
    // Start is called before the first frame update
    void Start()
    {
        // The collider is enabled only briefly after each down call.
        GetComponent<Collider>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void down(float downPosY)
    {
        // Moves to the new height and enables the collider for 0.1 s, so overlapping triggers fire
        // once per hit.
        transform.localPosition = new Vector3(transform.localPosition.x,downPosY,transform.localPosition.z);
        GetComponent<Collider>().enabled = true;
        StartCoroutine("waitCollider");
    }

    IEnumerator waitCollider()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<Collider>().enabled = false;
    }
}
