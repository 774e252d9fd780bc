/*
 * Holds the central game state: it loads progress from PlayerPrefs and runs each car round and the
 * upgrade shop. begin sets the car's hp from carHp and level, doubled for the special car, and
 * asks createCar to build it. finishDO blocks damage until createCarOver clears it.
 * destroyCountAdd is the one damage path for player taps and helpers: it adds score, lowers hp,
 * moves the platform down and spawns coins. At zero hp, carBreak picks the next car and restarts
 * begin. Coins pay for upgrades whose price rises with each level bought.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class gameManage : SingletonMonoBehavior<gameManage>
{
    public static int soundState = 1;
    public int carCount;
    public float carHp;
    public Slider carHpSlider;

    public float downPosYMAX;

    public Text carHpText;
    public Text scoreLevelText;
    public Text coinText;
   
    public Animator carAni;


    /// <summary>
    /// Player tap damage for each levelAtk. powerUpBtn extrapolates levels past the end of this
    /// table.
    /// </summary>
    public float[] atkCountPlayer_level;


    float speedHelperTemp;
    /// <summary>
    /// Damage of one tap, derived from levelAtk.
    /// </summary>
    float atkCountPlayerTemp;
    /// <summary>
    /// Remaining hp of the current car. carHpMax keeps the starting value for the slider ratio.
    /// </summary>
    float carHpTemp;
    float carHpMax;
    /// <summary>
    /// Highest unlocked car number, at least 1 and saved as "level". It also indexes
    /// carUnlockLevel.
    /// </summary>
    int level;
    /// <summary>
    /// True while a car is being built or after it breaks; taps and damage are ignored during that
    /// time.
    /// </summary>
    bool finishDO;



    int helperCount;
    /// <summary>
    /// Helper spawn points, found in createHelperStart and reused by addHelperBtn.
    /// </summary>
    GameObject[] hpoint;

    int coinCount;
    public float speedHelper;
    public float speedHelperAdd;

    /// <summary>
    /// Accumulated damage, which is never reset. It is compared against the threshold for the next
    /// scoreLevel.
    /// </summary>
    float scoreCount;
    int scoreLevel;

    /// <summary>
    /// Number of the car to build next, which begin passes to createCar.
    /// </summary>
    int levelTemp;

    public GameObject createNewCarUI;

    public float scoreForLevel;


    int levelAtk;

    int speedHelperLevel;
    [HideInInspector]
    public float downPosY;

    [HideInInspector]
    public List<ModelMeshEditor> mme = new List<ModelMeshEditor>();

    [HideInInspector]
    public bool specialCarDO;

    /// <summary>
    /// Score level needed to unlock the next car, indexed by the current level. Index 0 is never
    /// read because level starts at 1.
    /// </summary>
    public int[] carUnlockLevel;
    public Text unlockText;

    /// <summary>
    /// Base prices. pieceCount turns them into the price for the next level.
    /// </summary>
    public int piece_powerUpgrade;
    public int piece_helperUpgrade;
    public int piece_speedUpgrade;
    public Text piece_powerUpgradeText;
    public Text piece_helperUpgradeText;
    public Text piece_speedUpgradeText;

    public GameObject noMoneyUI;



    // Start is called before the first frame update
    void Start()
    {
        soundState = PlayerPrefs.GetInt("Sound", 1);
        soundResources.Instance.ChangeBtnState();
        soundResources.Instance.ChangeBgVolume();

        levelAtk = PlayerPrefs.GetInt("levelAtk");

        speedHelperLevel = PlayerPrefs.GetInt("speedHelperLevel");

        coinCount = PlayerPrefs.GetInt("coin");
        scoreLevel = PlayerPrefs.GetInt("scoreLevel");
        scoreCount = PlayerPrefs.GetFloat("scoreCount");
        level = PlayerPrefs.GetInt("level");
        // A stored 0 means no save exists yet, so level and scoreLevel both start at 1 and are
        // saved.
        if (level == 0)
        {
            level = 1;
            PlayerPrefs.SetInt("level", level);
        }
        levelTemp = level;
        if (scoreLevel == 0)
        {
            scoreLevel = 1;
            PlayerPrefs.SetInt("scoreLevel", scoreLevel);
        }

        unlockText.text = carUnlockLevel[level] + "级解锁新车";
        createCar.Instance.carCount = carCount;
        // begin(0) builds the first car without waiting.
        StartCoroutine(begin(0));
        StartCoroutine(createHelperStart());
        // coinAdd(0) only refreshes the coin text and button colors, and powerUpBtn(0) only
        // computes tap damage without buying anything.
        coinAdd(0);
        // Writes coins and scoreCount to PlayerPrefs every 2 seconds. The other keys are written
        // when they change.
        StartCoroutine(coinSave());
        powerUpBtn(0);
        scoreLevelText.text = "LV " + scoreLevel;

        pieceShow();
    }

    /// <summary>
    /// Applies count damage from the player (playerDO true) or from a helper. Nothing happens while
    /// finishDO is set.
    /// </summary>
    public void destroyCountAdd(float count,bool playerDO)
    {
        if (finishDO) 
        {
            return; 
        }
        if (!specialCarDO)
        {
            scoreCount += count;
        }
        
        // The score needed for the next level grows by 50 per level; with scoreForLevel 100, level
        // 3 needs 200. The check runs once per call, so one large hit raises at most one level.
        if (scoreCount >= (scoreForLevel+(scoreLevel-1)*50))
        {
            scoreLevel++;
            scoreLevelText.text = "LV " + scoreLevel;
            PlayerPrefs.SetInt("scoreLevel", scoreLevel);
        }
        carHpTemp -= count;
        // At zero hp the car breaks. The platform move, coins and mesh changes are skipped for
        // that final hit.
        if (carHpTemp <= 0)
        {
            carBreak();
            carHpTemp = 0;
        }
        else
        {
            // carHpTemp is already reduced, so the platform moves toward downPosYMAX by count over
            // the hp before the hit. For example, downPosY 2, max 0, hp 50 before and count 10
            // give 1.6.
            downPosY -= (downPosY - downPosYMAX) / (carHpTemp + count) * count;
            destroyPlatform.Instance.down(downPosY);
            // Spawns one coin per whole point of damage; 2.7 damage gives 2 coins.
            createCoinObj(Mathf.FloorToInt(count));
            foreach (ModelMeshEditor a in mme)
            {
                a.change();
            }
        }
        // Only player hits send the destroyer down; helper hits don't.
        if (playerDO)
        {
            destroyerCheck();
        }
        
        carHpText.text = "" + Mathf.Floor(carHpTemp);
        carHpSlider.value = carHpTemp / carHpMax;
        if (playerDO)
        {
            carAni.SetTrigger("play");
        }
        else
        {
            carAni.SetTrigger("play2");
        }
    }

    IEnumerator coinSave()
    {
        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetInt("coin", coinCount);
        PlayerPrefs.SetFloat("scoreCount", scoreCount);
        StartCoroutine(coinSave());
    }

    /// <summary>
    /// Starts a car round. It blocks damage, pauses helpers and shows the new-car UI, then waits
    /// waitTime. Hp is carHp times level, so carHp 100 at level 3 gives 300, or 600 for the special
    /// car. Hp follows level even when levelTemp picks a lower car. createCar later calls
    /// createCarOver to resume play.
    /// </summary>
    IEnumerator begin(float waitTime)
    {
        finishDO = true;
        destroyerHelpStop(true);
        createNewCarUI.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        carAni.SetTrigger("show");
        if (specialCarDO)
        {
            carHpTemp = carHp * level *2;
            carHpMax = carHpTemp;
            carHpText.text = "" + Mathf.Floor(carHpTemp);
            createCar.Instance.specialCar();
        }
        else
        {
            carHpTemp = carHp * level;
            carHpMax = carHpTemp;
            carHpText.text = "" + Mathf.Floor(carHpTemp);
            createCar.Instance.begin(levelTemp);
        }
    }

    /// <summary>
    /// Pauses (true) or resumes (false) each helper found by tag.
    /// </summary>
    private void destroyerHelpStop(bool s)
    {
        GameObject[] destroyerHelp = GameObject.FindGameObjectsWithTag("destroyerHelp");
        foreach(GameObject sstemp in destroyerHelp)
        {
            sstemp.GetComponent<destroyerHelp>().stop(s);
        }
    }

    public void playerAtk()
    {
        if (finishDO)
        {
            return;
        }
        destroyCountAdd(atkCountPlayerTemp, true);
    }

    private void createCoinObj(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Coins spawn at (0, 1, 0) and copy the special-car flag, which decides their payout.
            coin temp = Instantiate(Resources.Load("coin") as GameObject, new Vector3(0, 1f, 0), Quaternion.identity).GetComponent<coin>();
            temp.specialCarDO = specialCarDO;
        }
    }

    /// <summary>
    /// Changes only the in-memory balance and the button colors. The balance is saved by coinSave
    /// or by a purchase.
    /// </summary>
    public void coinAdd(int count)
    {
        coinCount += count;
        coinText.text = "" + coinCount;
        pieceCheck();
    }

    private void destroyerCheck()
    {
        destroyer.Instance.downPosY = downPosY;
        destroyer.Instance.mouseDown();
    }

    private void carBreak()
    {
        if (finishDO)
        {
            return;
        }
        // Cleared so the broken car's meshes get no more edits; createCar refills the list for the
        // next car.
        mme.Clear();
        Instantiate(Resources.Load("fxBreak") as GameObject, Vector3.zero, Quaternion.identity);

        // Reaching the unlock score advances level, up to the table's last entry, and shows the new
        // car next. Otherwise a random unlocked car is shown.
        if (level + 1 < carUnlockLevel.Length && scoreLevel >= carUnlockLevel[level])
        {
            level++;
            levelTemp = level;
            PlayerPrefs.SetInt("level", level);
            unlockText.text = carUnlockLevel[level] + "级解锁新车";
        }
        else
        {
            // Any unlocked car from 1 to level; level 3 picks car 1, 2 or 3.
            levelTemp = UnityEngine.Random.Range(1, level+1);
        }
        // The special car lasts one round.
        if (specialCarDO) {
            specialCarDO = false;
        }
        // begin sets finishDO before its first wait, so later hits are ignored until
        // createCarOver.
        StartCoroutine(begin(1f));
    }

    /// <summary>
    /// Recreates the saved number of helpers, one every 0.3 seconds. Helper i uses spawn point i
    /// with ±0.2 jitter. Past the last point it wraps to i modulo the point count with ±0.5 jitter,
    /// so with 4 points, helper 5 uses point 1.
    /// </summary>
    IEnumerator createHelperStart()
    {
        speedHelperTemp = speedHelper + speedHelperAdd * PlayerPrefs.GetInt("speedHelperLevel");
        hpoint = GameObject.FindGameObjectsWithTag("helperPoint");
        helperCount = PlayerPrefs.GetInt("helperCount");
        for (int i = 0; i < helperCount; i++)
        {
            GameObject helper = null;
            if (i < hpoint.Length)
            {
                helper = Instantiate(Resources.Load("destroyerHelp") as GameObject, new Vector3(hpoint[i].transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f), hpoint[i].transform.position.y, hpoint[i].transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f)), Quaternion.identity);
            }
            else
            {
                int temp = i % hpoint.Length;
                helper = Instantiate(Resources.Load("destroyerHelp") as GameObject, new Vector3(hpoint[temp].transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), hpoint[temp].transform.position.y, hpoint[temp].transform.position.z + UnityEngine.Random.Range(-0.5f, 0.5f)), Quaternion.identity);
            }
            helper.GetComponent<destroyerHelp>().speed = speedHelperTemp;
            helper.GetComponent<destroyerHelp>().begin(i);
            yield return new WaitForSeconds(.3f);
        }
    }

    public void addHelperBtn()
    {
        // Costs the price shown for the next helper.
        if (buyCanDO(pieceCount(piece_helperUpgrade, helperCount)))
        {
            GameObject helper = null;
            // Uses the same placement rule as createHelperStart, with helperCount as the new
            // helper's index.
            if (helperCount < hpoint.Length)
            {
                helper = Instantiate(Resources.Load("destroyerHelp") as GameObject, new Vector3(hpoint[helperCount].transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f), hpoint[helperCount].transform.position.y, hpoint[helperCount].transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f)), Quaternion.identity);
            }
            else
            {
                int temp = helperCount % hpoint.Length;
                helper = Instantiate(Resources.Load("destroyerHelp") as GameObject, new Vector3(hpoint[temp].transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), hpoint[temp].transform.position.y, hpoint[temp].transform.position.z + UnityEngine.Random.Range(-0.5f, 0.5f)), Quaternion.identity);
            }
            helper.GetComponent<destroyerHelp>().speed = speedHelperTemp;
            helper.GetComponent<destroyerHelp>().begin(helperCount);
            helperCount++;
            // createHelperStart recreates this many helpers on the next load.
            PlayerPrefs.SetInt("helperCount", helperCount);

            pieceShow();
        }
    }

    /// <summary>
    /// Replaces the current car after 1 second with the special car, whatever hp the current car
    /// has left.
    /// </summary>
    public void specialCarBtn()
    {
        specialCarDO = true;
        StartCoroutine(begin(1f));
    }

    /// <summary>
    /// countUp 0 only recomputes tap damage. Any other value buys at the price for the current
    /// levelAtk and then raises it by countUp. Past the table, each level adds 30% of the last
    /// entry. With last entry 10 and a table of 5, levelAtk 6 gives 10 + 10 * 2 * 0.3 = 16.
    /// </summary>
    public void powerUpBtn(int countUp)
    {
        if (countUp == 0)
        {
            if (levelAtk >= atkCountPlayer_level.Length)
            {
                float tempLast = atkCountPlayer_level[atkCountPlayer_level.Length - 1];
                atkCountPlayerTemp = tempLast + tempLast * (levelAtk - atkCountPlayer_level.Length + 1) * 0.3f;
            }
            else
            {
                atkCountPlayerTemp = atkCountPlayer_level[levelAtk];
            }
        }
        else
        {
            if (buyCanDO(pieceCount(piece_powerUpgrade, levelAtk)))
            {

                levelAtk += countUp;
                if (levelAtk >= atkCountPlayer_level.Length)
                {
                    float tempLast = atkCountPlayer_level[atkCountPlayer_level.Length - 1];
                    atkCountPlayerTemp = tempLast + tempLast * (levelAtk - atkCountPlayer_level.Length + 1) * 0.3f;
                }
                else
                {
                    atkCountPlayerTemp = atkCountPlayer_level[levelAtk];
                }
                PlayerPrefs.SetInt("levelAtk", levelAtk);
             
                pieceShow();
            }
        }

    }

    /// <summary>
    /// Raises helper speed by speedHelperAdd per level and applies it to each existing helper
    /// through speedUp.
    /// </summary>
    public void speedUpBtn()
    {
        if (buyCanDO(pieceCount(piece_speedUpgrade, speedHelperLevel)))
        {
            speedHelperLevel++;
            PlayerPrefs.SetInt("speedHelperLevel", speedHelperLevel);
            speedHelperTemp = speedHelper + speedHelperAdd * speedHelperLevel;
            GameObject[] helper = GameObject.FindGameObjectsWithTag("destroyerHelp");
            foreach (GameObject temp in helper)
            {
                temp.GetComponent<destroyerHelp>().speed = speedHelperTemp;
                temp.GetComponent<destroyerHelp>().speedUp();
            }
            pieceShow();
        }
    }

    /// <summary>
    /// If the price is affordable, it charges and saves the coins and returns true. Otherwise it
    /// returns false and turns noMoneyUI off and then on, so the panel is re-enabled even when it
    /// is already showing.
    /// </summary>
    bool buyCanDO(int piece)
    {
        bool temp;
        if(piece <= coinCount)
        {
            temp = true;
            coinCount -= piece;
            coinText.text = ""+coinCount;
            PlayerPrefs.SetInt("coin", coinCount);
        }
        else
        {
            temp = false;
            noMoneyUI.SetActive(false);
            noMoneyUI.SetActive(true);
        }
        return temp;
    }

    /// <summary>
    /// createCar calls this once the new car is placed. It reopens damage, resumes helpers and
    /// resets the slider to full.
    /// </summary>
    public void createCarOver()
    {
        finishDO = false;
        destroyerHelpStop(false);
        createNewCarUI.SetActive(false);
        carHpSlider.value = 1;
    }


    /// <summary>
    /// Refreshes the price labels and button colors after each purchase and at start.
    /// </summary>
    void pieceShow()
    {
        pieceCheck();
        piece_helperUpgradeText.text = "" + pieceCount(piece_helperUpgrade, helperCount);
        piece_powerUpgradeText.text = "" + pieceCount(piece_powerUpgrade, levelAtk);
        piece_speedUpgradeText.text = "" + pieceCount(piece_speedUpgrade, speedHelperLevel);
    }

    void pieceCheck()
    {
        pieceCheckOne(pieceCount(piece_helperUpgrade, helperCount), piece_helperUpgradeText.transform.parent.gameObject);
        pieceCheckOne(pieceCount(piece_powerUpgrade, levelAtk), piece_powerUpgradeText.transform.parent.gameObject);
        pieceCheckOne(pieceCount(piece_speedUpgrade, speedHelperLevel), piece_speedUpgradeText.transform.parent.gameObject);
    }

    /// <summary>
    /// Price of the next level: base * (level + 1) * 1.5, floored. Base 10 at level 2 gives 45.
    /// </summary>
    int pieceCount(int piece,int level)
    {
        return Mathf.FloorToInt(piece * (level + 1)*1.5f);
    }

    /// <summary>
    /// Colors a button by whether the price is affordable. The button is the price label's parent.
    /// </summary>
    void pieceCheckOne(int piece, GameObject btnObj)
    {
        if (coinCount >= piece)
        {
            btnObj.GetComponent<Image>().color = new Color(0.34901962f, 0.61960787f, 0);
        }
        else
        {
            btnObj.GetComponent<Image>().color = new Color(0.39607844f, 0.39607844f, 0.39607844f);
        }
    }
}
