/*
 * Shows the car stored as unlockShow, loaded from car/car-N under carUnlockPoint. The tap button
 * returns to the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameManageCarUnlock : MonoBehaviour
{
    public Transform carUnlockPoint;
    // Start is called before the first frame update
    void Start()
    {
        int temp = PlayerPrefs.GetInt("unlockShow");
        GameObject carTemp = Instantiate(Resources.Load("car/car-" + temp) as GameObject, carUnlockPoint.position, carUnlockPoint.rotation);
        carTemp.transform.SetParent(carUnlockPoint);

    }

    public void tapToUnlockBtn()
    {
        SceneManager.LoadScene("game");
    }
}
