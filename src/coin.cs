/*
 * A spawned coin is flung up in a random horizontal direction. After 0.5 seconds it is pushed
 * along -z on every physics step until it enters a "coinCheck" trigger. There it credits
 * gameManage with coinCount, or with coinCountSpecial when the spawner set specialCarDO, shows a
 * floating "+N" label and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class coin : MonoBehaviour
{
    public int coinCount;
    public int coinCountSpecial;
    public bool specialCarDO;
    Rigidbody rig;
    bool onGroudDO;
    // Start is called before the first frame update
    void Start()
    {
        // The random yaw makes the relative forward force below send the coin in a random
        // horizontal direction.
        transform.eulerAngles = new Vector3(0,Random.Range(0,360),0);
        rig = GetComponent<Rigidbody>();
        rig.AddForce(Vector3.up * 300f);
        rig.AddRelativeForce(Vector3.forward * Random.Range(30,70));
        rig.AddTorque(Vector3.left * 200f);
        StartCoroutine(waitOver());
    }

    IEnumerator waitOver()
    {
        yield return new WaitForSeconds(0.5f);
        onGroudDO = true;
    }

    private void FixedUpdate()
    {
        if (onGroudDO)
        {
            // This push starts only once waitOver has set onGroudDO, 0.5 seconds after spawn.
            rig.AddForce(Vector3.back * 6f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "coinCheck")
        {
            createCoinTextUI();
            if (specialCarDO)
            {
                gameManage.Instance.coinAdd(coinCountSpecial);
            }
            else
            {
                gameManage.Instance.coinAdd(coinCount);
            }
            
            Destroy(this.gameObject);
        }
    }

    private void createCoinTextUI()
    {
        GameObject parent = GameObject.FindGameObjectWithTag("canvas");
        Vector2 parentSize = parent.GetComponent<RectTransform>().sizeDelta;
        Vector2 viewport = Camera.main.WorldToScreenPoint(transform.position);
        Vector2 diff;
        // Maps the coin's screen position to canvas-local coordinates by scaling its offset from
        // screen centre by canvas size over screen size. For example, x 900 on a 1200-wide screen
        // with an 800-wide canvas gives (900 - 600) / 1200 * 800 = 200.
        diff.x = viewport.x - Screen.width / 2;
        diff.y = viewport.y - Screen.height / 2;
        Vector3 ans;
        ans.x = (diff.x / Screen.width) * parentSize.x;
        ans.y = parentSize.y / Screen.height * diff.y;
        ans.z = 0;
        // The label is cloned from an existing "coinAddText"-tagged object and placed under the
        // same parent. Setting eTime right after AddComponent takes effect because existTime reads
        // it in Start, which runs later.
        GameObject cointextPre = GameObject.FindGameObjectWithTag("coinAddText");
        
        Transform cointext = Instantiate(cointextPre).transform;
        cointext.SetParent(cointextPre.transform.parent);
        cointext.localPosition = ans;
        cointext.localScale = Vector3.one;
        cointext.gameObject.AddComponent(typeof(existTime));
        cointext.GetComponent<existTime>().eTime = 0.25f;
        if (specialCarDO)
        {
            cointext.GetComponent<Text>().text = "+" + coinCountSpecial;
        }
        else
        {
            cointext.GetComponent<Text>().text = "+" + coinCount;
        }
    }
    
}
