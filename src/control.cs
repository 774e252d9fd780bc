using UnityEngine;

public class control : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each left click or tap is one player attack. gameManage ignores it while a car is being
        // built.
        if (Input.GetMouseButtonDown(0))
        {
            gameManage.Instance.playerAtk();
        }
    }
}
