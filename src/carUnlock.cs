/*
 * For any carNum other than 1, the first start under this object's name marks that name in
 * PlayerPrefs, saves carNum as unlockShow and loads the carUnlock scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class carUnlock : MonoBehaviour
{
    public int carNum;
    // Start is called before the first frame update
    void Start()
    {
        if (carNum == 1)
        {
            return;
        }
        string carName = this.name;
        if (PlayerPrefs.GetInt(carName) == 0)
        {          
            PlayerPrefs.SetInt(carName, 1);
            PlayerPrefs.SetInt("unlockShow", carNum);
            SceneManager.LoadScene("carUnlock");
        }


    }
}
