using UnityEngine;

public class addMoneyInput : MonoBehaviour
{
    public string coinName = "coin";
    public int coinAddCount = 1000;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //Delete all save
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            // Delete wipes every saved key, including coins, levels, upgrades and unlocked car
            // flags.
            PlayerPrefs.DeleteAll();
        }
        //debug add money
        else if (Input.GetKeyDown(KeyCode.Insert))
        {
            // A missing key reads as 0, so Insert adds coinAddCount to whatever coin total is
            // saved.
            PlayerPrefs.SetInt(coinName,PlayerPrefs.GetInt(coinName)+coinAddCount);
        }
       
    }
}
