/*
 * Moves the object between startPosY and a target height with SmoothDamp, driven by a small state
 * machine. mouseDown sets the target to downPosY and starts the move down. Within 0.01 of the
 * target, hit spawns fxSpecialCar or fxHit, depending on gameManage.specialCarDO, and sends the
 * object back up to startPosY, where it goes idle. over stops all movement and snaps the object to
 * startPosY.
 */
using UnityEngine;

public class destroyer : SingletonMonoBehavior<destroyer>
{
    // Start is called before the first frame update
    
    destroyState state;
    Vector3 posTemp;
    /// <summary>
    /// SmoothDamp's running velocity, passed by ref, which carries over between the down and up
    /// moves.
    /// </summary>
    Vector3 velocity = Vector3.zero;
    public float smoothTime;
    public float startPosY;
    [HideInInspector]
    public float downPosY;
    [HideInInspector]
    public float destroyCD;
    void Start()
    {
        state = destroyState.idle;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case destroyState.moveDown:
                move();
                // hit switches the state to moveUp at once, so it runs once per downward move.
                if(Mathf.Abs(transform.position.y - posTemp.y) < 0.01f)
                {
                    hit();
                }
                break;
            case destroyState.moveUp:
                move();
                if (Mathf.Abs(transform.position.y - posTemp.y) < 0.01f)
                {
                    state = destroyState.idle;
                }
                break;
            default:

                break;

        }
    }

    private void hit()
    {
        state = destroyState.moveUp;
        posTemp = new Vector3(transform.position.x,startPosY,transform.position.z);
        if (gameManage.Instance.specialCarDO)
        {
            Instantiate(Resources.Load("fxSpecialCar") as GameObject, transform.position, Quaternion.identity);
        }
        else
        {
            Instantiate(Resources.Load("fxHit") as GameObject, transform.position, Quaternion.identity);
        }
    }

    public void mouseDown()
    {
        posTemp = new Vector3(transform.position.x, downPosY, transform.position.z);
        state = destroyState.moveDown;
    }

    void move()
    { 
        transform.position = Vector3.SmoothDamp(transform.position, posTemp, ref velocity, smoothTime);
    }
    public void over()
    {
        state = destroyState.over;
        transform.position = new Vector3(transform.position.x,startPosY,transform.position.z);
    }
}
