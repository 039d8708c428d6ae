/*
 * Fills the menu's best distance, coin and last level texts from saved preferences, then every
 * frame re-reads the coins, the tutorial count and "LAST_LEVEL" to gate the level buttons. While
 * "PlayTutorial" is 1 or less, every level button is dimmed and disabled. After that, each
 * threshold of 5, 10, 15, 20, 25 and 30 that LAST_LEVEL reaches opens one more entry of
 * buttonsLevel. The Open methods store a start level in "FIRST_LEVEL" and "Normal" in "COME_BACK".
 * OpenLastLevel also raises the tutorial count that Update reads back.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SavingData : MonoBehaviour
{
    public TextMeshProUGUI distanceTextUI;
    public TextMeshProUGUI coinsTextUI;
    public TextMeshProUGUI lastCheckPoint;
    public TextMeshProUGUI lastLevel;
    public int firstLevel;
    /// <summary>
    /// Each entry needs a Button and an Image on child 0, an Image on child 1 and a TextMeshProUGUI
    /// on child 2. Update reaches indexes up to 5, so six entries are needed once LAST_LEVEL
    /// reaches 30.
    /// </summary>
    public GameObject[] buttonsLevel;
    /// <summary>
    /// Laid out like a buttonsLevel entry. It is the button that opens once the tutorial count
    /// passes 1 and LAST_LEVEL is 4 or less.
    /// </summary>
    public GameObject buttonsLevel1;

    public int setLevelTest;

    /// <summary>
    /// Added to getCountTutorial on each OpenLastLevel call made while the tutorial count is still
    /// 1 or less.
    /// </summary>
    public int countTutorial;
    /// <summary>
    /// Mirror of the saved "PlayTutorial" value, loaded in Start and refreshed on every frame in
    /// Update.
    /// </summary>
    public int getCountTutorial;

    // Start is called before the first frame update
    void Start()
    {
        float savedSound = PlayerPrefs.GetFloat("volumeMain");

        // Missing keys read as 0, so a first launch shows "0m", 0 coins and level 0.
        distanceTextUI.text = PlayerPrefs.GetInt("BEST_DISTANCE").ToString("0") + "m";
        coinsTextUI.text = PlayerPrefs.GetInt("COINS").ToString("0");
        lastLevel.text = PlayerPrefs.GetInt("LAST_LEVEL").ToString("0");


        int getLevel = PlayerPrefs.GetInt("LAST_LEVEL");

        // Loaded before the first Update so that getCountTutorial matches the saved value from the
        // start.
        getCountTutorial = PlayerPrefs.GetInt("PlayTutorial");







    }

    // Update is called once per frame
    void Update()
    {

        // Re-read every frame so that a change to "COINS", such as the deduction in
        // SelectCharacter.BuyIt, appears without reloading this menu.
        coinsTextUI.text = PlayerPrefs.GetInt("COINS").ToString("0");
        getCountTutorial = PlayerPrefs.GetInt("PlayTutorial");

        int getLevel = PlayerPrefs.GetInt("LAST_LEVEL");

        //LEVEL 1
        if (getCountTutorial <= 1)
        {
            // With a tutorial count of 0 or 1 nothing can be opened. Disabling the Button
            // component blocks clicks, and alpha 0.2 on both images and the label marks the button
            // as locked.
            buttonsLevel1.transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
            buttonsLevel1.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
            buttonsLevel1.transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
            buttonsLevel1.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
            lastCheckPoint.text = "Let's play tutorial first ";
            // The same lock is applied to every entry of buttonsLevel, whatever LAST_LEVEL holds.
            for (int i = 0; i < buttonsLevel.Length; i = i + 1)
            {
                buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                buttonsLevel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                buttonsLevel[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
            }

        }

        else
        {
           

            // These checks are not exclusive. Every threshold at or below LAST_LEVEL runs in
            // order, and each one opens its button, dims all later ones and overwrites the
            // checkpoint text. For LAST_LEVEL 12 the 5 and 10 blocks run. That leaves
            // buttonsLevel[0] and [1] open, indexes 2 onward dimmed, and the text "Last checkpoint
            // at Level 10".
            if (PlayerPrefs.GetInt("LAST_LEVEL") <= 4)
            {
                lastCheckPoint.text = "Last checkpoint at Level " + 1; ;
                // Only this branch enables buttonsLevel1. When LAST_LEVEL is 5 or more, it keeps
                // whatever state an earlier frame or the inspector gave it.
                buttonsLevel1.transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                buttonsLevel1.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel1.transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel1.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 1f);

                for (int i = 0; i < buttonsLevel.Length; i = i + 1)
                {
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
                }

            }

            // From level 5 the first entry opens and indexes 1 onward are dimmed. A later block
            // that also applies re-opens index 1.
            if (PlayerPrefs.GetInt("LAST_LEVEL") >= 5)
            {
                lastCheckPoint.text = "Last checkpoint at Level " + 5;
                buttonsLevel[0].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                buttonsLevel[0].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[0].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[0].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 1f);


                for (int i = 1; i < buttonsLevel.Length; i = i + 1)
                {
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
                }
            }


            // Builds on the 5 block: index 0 stays open from it, index 1 opens here, and dimming
            // restarts at index 2.
            if (PlayerPrefs.GetInt("LAST_LEVEL") >= 10)
            {
                lastCheckPoint.text = "Last checkpoint at Level " + 10;
                buttonsLevel[1].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                buttonsLevel[1].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[1].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[1].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 1f);

                for (int i = 2; i < buttonsLevel.Length; i = i + 1)
                {
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
                }
            }

            // Same step for index 2. With LAST_LEVEL 17, indexes 0 to 2 end up open and the text
            // names Level 15.
            if (PlayerPrefs.GetInt("LAST_LEVEL") >= 15)
            {
                lastCheckPoint.text = "Last checkpoint at Level " + 15;
                buttonsLevel[2].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                buttonsLevel[2].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[2].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[2].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 1f);

                for (int i = 3; i < buttonsLevel.Length; i = i + 1)
                {
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
                }
            }

            // Same step for index 3, dimming from index 4 onward.
            if (PlayerPrefs.GetInt("LAST_LEVEL") >= 20)
            {
                lastCheckPoint.text = "Last checkpoint at Level " + 20;
                buttonsLevel[3].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                buttonsLevel[3].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[3].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[3].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 1f);

                for (int i = 4; i < buttonsLevel.Length; i = i + 1)
                {
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
                }
            }

            // Same step for index 4. Its loop also dims index 5, which the 30 block opens again
            // when it applies.
            if (PlayerPrefs.GetInt("LAST_LEVEL") >= 25)
            {
                lastCheckPoint.text = "Last checkpoint at Level " + 25;
                buttonsLevel[4].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                buttonsLevel[4].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[4].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[4].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 1f);

                for (int i = 5; i < buttonsLevel.Length; i = i + 1)
                {
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                    buttonsLevel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                    buttonsLevel[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 0.2f);
                }
            }
            
            // Index 5 is the last one handled and no loop follows. Any entries past index 5 keep
            // the dimming from the 25 block, and the text changes to "Last Game" instead of a
            // level number.
            if (PlayerPrefs.GetInt("LAST_LEVEL") >= 30)
            {
                lastCheckPoint.text = "Last Game";
                buttonsLevel[5].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                buttonsLevel[5].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[5].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                buttonsLevel[5].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, 1f);
            }
        }
      
    }


    //Function Open Tutorial
    public void OpenTutorial()
    {
        // Loads by scene name, so a scene named "Tutorial" must be in the build's scene list.
        SceneManager.LoadScene("Tutorial");
    }
   

    //Function Open Level
    public void OpenLastLevel(int dificultLevel)
    {
        // Raises the tutorial count only while it is 0 or 1. With countTutorial at 0 and a saved
        // 0, the first call stores 1, which still keeps the levels locked. A second call makes
        // countTutorial 2 and stores 1 + 2 = 3, which Update then treats as past the tutorial.
        if (getCountTutorial <= 1)
        {
            countTutorial = countTutorial + 1;
            getCountTutorial = getCountTutorial + countTutorial;
            PlayerPrefs.SetInt("PlayTutorial", getCountTutorial);
        }
        
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        // The incoming argument is replaced by the saved LAST_LEVEL, so the value a button passes
        // is not used. With LAST_LEVEL 12, FIRST_LEVEL becomes 12.
        dificultLevel = PlayerPrefs.GetInt("LAST_LEVEL");
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }


    //Function Open Level
    public void OpenFirstLevel(int dificultLevel)
    {             
        // Same pattern as OpenLastLevel without the tutorial step: the argument is overwritten
        // with a fixed level, here 1, before it is stored.
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        dificultLevel = 1;
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }

    //Function Open Level
    public void OpenFiveLevel(int dificultLevel)
    {
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        // 5 is also the LAST_LEVEL threshold at which Update opens buttonsLevel[0].
        dificultLevel = 5;
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }

    //Function Open Level
    public void OpenTenLevel(int dificultLevel)
    {
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        // 10 is the threshold at which Update opens buttonsLevel[1].
        dificultLevel = 10;
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }

    //Function Open Level
    public void OpenFiveteenLevel(int dificultLevel)
    {
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        // 15 is the threshold at which Update opens buttonsLevel[2].
        dificultLevel = 15;
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }

    //Function Open Level
    public void OpenTwentyLevel(int dificultLevel)
    {
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        // 20 is the threshold at which Update opens buttonsLevel[3].
        dificultLevel = 20;
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }

    //Function Open Level
    public void OpenTwentyFiveLevel(int dificultLevel)
    {
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        // 25 is the threshold at which Update opens buttonsLevel[4].
        dificultLevel = 25;
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }

    //Function Open Level
    public void OpenLastGameLevel(int dificultLevel)
    {
        string levelType = "Normal";
        PlayerPrefs.SetString("COME_BACK", levelType);
        // 30 matches the threshold at which Update opens buttonsLevel[5]. Like the other Open
        // methods, this only writes the two preferences and loads no scene itself.
        dificultLevel = 30;
        PlayerPrefs.SetInt("FIRST_LEVEL", dificultLevel);
    }
}
