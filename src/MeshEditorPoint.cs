/*
 * Reports this point's local position, tagged with pointid, through onMove whenever pointChange
 * runs, which happens after it touches a "destroyer"-tagged collider.
 */
using UnityEngine;

public class MeshEditorPoint : MonoBehaviour
{
    public float speedMove;
    [HideInInspector]
    public string pointid;
    public int fxCountMax;

    public delegate void MoveDelegate(string pid,Vector3 pos);
    public MoveDelegate onMove;



    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "destroyer")
        {
            // Drops the point to between 0.01 and 0.1 units below the touching collider's y,
            // keeping its x and z.
            transform.position = new Vector3(transform.position.x, other.transform.position.y - Random.Range(0.01f, 0.1f), transform.position.z);
            pointChange();
        }
    }


    public void pointChange()
    {
        if (onMove != null)
        {
            onMove(pointid, transform.localPosition);
        }
    }

    
}
