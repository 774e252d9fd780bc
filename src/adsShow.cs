/*
 * Runs two timers that restart themselves. One shows adsTisUI for one second at the end of each
 * adsShowCD period, and the period is tripled while scoreLevel is below 4. The other greys the
 * free-coin button once a second after the reward has been used. Pressing the button while the
 * reward is unused requests a rewarded ad with argument 5. Success then marks the reward as used
 * and asks gameManage to start the special car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class adsShow : MonoBehaviour
{
    public float adsShowCD;
    public Image freeCoinBtnIma;
    public GameObject adsTisUI;
    bool freeCoinAdsDO;
    // Start is called before the first frame update
    void Start()
    {
        // One free special car for each load of the scene.
        freeCoinAdsDO = true;
        StartCoroutine(ads());
        StartCoroutine(freeCoinBtnCheck());
    }

    IEnumerator ads()
    {
        float timeCount = adsShowCD;
        if (PlayerPrefs.GetInt("scoreLevel") < 4)
        {
            timeCount = adsShowCD * 3;
        }
        // Waiting timeCount-1 and then 1 second keeps the whole cycle at timeCount. For example,
        // adsShowCD 20 at scoreLevel 2 gives 59 + 1 = 60 seconds.
        yield return new WaitForSeconds(timeCount-1);
        adsTisUI.SetActive(true);
        yield return new WaitForSeconds(1);
        adsTisUI.SetActive(false);
        StartCoroutine(ads());
        Debug.Log(Time.time+" ads");
    }

    IEnumerator freeCoinBtnCheck()
    {
        yield return new WaitForSeconds(1);
        if (!freeCoinAdsDO)
        {
            freeCoinBtnIma.color = new Color(0.39607844f, 0.39607844f, 0.39607844f);
        }
        StartCoroutine(freeCoinBtnCheck());
    }    


    public void freeCoinBtn()
    {
        if (freeCoinAdsDO)
        {
            ShowRewardAD();
        }
    }

    public void ShowRewardAD()
    {
        SDKManager.GetInstance().AdShowRequest_Unity(5);
    }

    public void Success(string str)
    {
        freeCoinAdsDO = false;
        freeCoinBtnIma.color = new Color(0.39607844f, 0.39607844f, 0.39607844f);
        gameManage.Instance.specialCarBtn();
    }

    public void Fail()
    {
    }
}
