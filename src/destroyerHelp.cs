/*
 * A helper that attacks on a timer. begin sets the interval from speed, turns the helper toward
 * the world origin at its own height and shows one body and one weapon variant. Each FixedUpdate
 * past timeTemp fires atk, which triggers the animation and, after atkDelay seconds, deals
 * atkCount damage through gameManage and spawns a hit effect. stop pauses and resumes the timer,
 * keeping the time that was left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroyerHelp : MonoBehaviour
{
    public Animator ani;
    public float atkCount;
    public GameObject[] body;
    public GameObject[] weapon;
    [HideInInspector]
    public float speed;
    float timeTemp;
    float atkCD;
    float atkDelay = 0.25f;
    bool stopDO;
    float timeTemp2;
    // Start is called before the first frame update
    public void begin(int helperCount)
    {
        speedUp();
        timeTemp = Time.time + atkCD;
        timeTemp2 = atkCD;
        transform.LookAt(new Vector3(0, transform.position.y, 0));
        bodyCheck(helperCount);
        weaponCheck();
    }
    private void bodyCheck(int count)
    {
        foreach (GameObject a in body)
        {
            a.SetActive(false);
        }
        int temp = count;
        if (temp >= body.Length)
        {
            // A helper index beyond the number of body variants gets a random body instead.
            temp = Random.Range(0,body.Length);
        }
        
        body[temp].SetActive(true);
    }

    private void weaponCheck()
    {
        foreach (GameObject a in weapon)
        {
            a.SetActive(false);
        }
        int temp = Random.Range(0, weapon.Length);
        weapon[temp].SetActive(true);
    }

    private void FixedUpdate()
    {
        if (Time.time > timeTemp && !stopDO)
        {
            timeTemp = Time.time + atkCD;
            StartCoroutine(atk());
        }
    }

    IEnumerator atk()
    {
        ani.SetTrigger("atk");
        yield return new WaitForSeconds(atkDelay);
        gameManage.Instance.destroyCountAdd(atkCount,false);
        Instantiate(Resources.Load("fxHitHelp") as GameObject, transform.Find("fxHitHelpPoint").position, Quaternion.identity);
    }
    public void stop(bool s)
    {
        stopDO = s;
        // Pausing saves the time left in timeTemp2, and resuming restarts the timer with it. For
        // example, a helper paused 0.3 seconds before an attack attacks 0.3 seconds after
        // resuming.
        if (!stopDO)
        {
            timeTemp = Time.time + timeTemp2;
        }
        else
        {
            timeTemp2 = timeTemp - Time.time;
        }
    }
    public void speedUp()
    {
        // speed is attacks per second, with the interval never shorter than atkDelay. Speed 2
        // gives 0.5 seconds, and speed 8 gives 0.125, which is raised to 0.25.
        atkCD = 1/speed;
        if (atkCD < atkDelay)
        {
            atkCD = atkDelay;
        }
    }
}
