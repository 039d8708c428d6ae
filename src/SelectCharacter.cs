/*
 * Runs a character select screen. It spawns one display object per character, shows the one saved
 * in "CHOOSED_CHARACTER", and tracks the current pick in selectNumberCharacter. Character 0 can
 * always be started. Character 1 stays locked until "RHINOFR_STATS" is 1, which BuyIt sets after
 * spending 30000 "COINS" and Start sets automatically when "CURRENT_LEVEL" is 15 or more.
 * uiConfirmation is reused for the lock notice, the buy prompt and the shortage prompt, and
 * whichever method opens it sets its texts and second button.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectCharacter : MonoBehaviour
{
    /// <summary>
    /// Number of displays prepareCharacters spawns. It must be at least addedCharacterList.Length,
    /// because selectCharacter indexes the spawned list by that array's indexes.
    /// </summary>
    public int amountCharacter;
    public GameObject[] addedCharacterList;
    /// <summary>
    /// Filled only by prepareCharacters, in characterDisplay order, so index i is the spawned copy
    /// of characterDisplay[i].
    /// </summary>
    public List<GameObject> addcharacterDisplay = new List<GameObject>();
    public GameObject[] characterDisplay;

    /// <summary>
    /// Pick loaded from preferences in Start. selectNumberCharacter holds the live pick.
    /// </summary>
    public int selectedNumberCharacter;
    public int selectNumberCharacter;
    public GameObject[] characterDetail;
    public TextMeshProUGUI NameChar;

    public GameObject uiConfirmation;
    /// <summary>
    /// Holds the "COINS" balance, which the on-screen texts call helmets.
    /// </summary>
    private int getHelmet;

    private SettingsMenu setMenu;
    public GameObject GameManager;
    public int stageLevel;

    public GameObject uiUnlocked;
    public GameObject buttonPlay;
    public LoadingBarScript loadingScript;

    public GameObject effectBuydisplay;
    // Start is called before the first frame update
    void Start()
    {
        selectedNumberCharacter = PlayerPrefs.GetInt("CHOOSED_CHARACTER");
        stageLevel = PlayerPrefs.GetInt("CURRENT_LEVEL");
        setMenu = GameManager.GetComponent<SettingsMenu>();
        loadingScript = GameManager.GetComponent<LoadingBarScript>();
        // Displays must be spawned before selectCharacter runs, because it activates entries of
        // addcharacterDisplay by index.
        prepareCharacters();
        selectCharacter(selectedNumberCharacter);
        uiConfirmation.SetActive(false);
        uiUnlocked.SetActive(false);

        if (PlayerPrefs.GetInt("RHINOFR_STATS") >= 1)
        {
            // Hides the lock marker nested under character 1's list entry and child 1 of its
            // detail panel, since it is already unlocked.
            addedCharacterList[1].transform.GetChild(1).transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(false);
            characterDetail[1].transform.GetChild(1).gameObject.SetActive(false);
            uiUnlocked.SetActive(false);
        }
        else
        {
            addedCharacterList[1].transform.GetChild(1).transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(true);
            // Reaching CURRENT_LEVEL 15 unlocks character 1 for free and shows the unlocked
            // banner.
            if (PlayerPrefs.GetInt("RHINOFR_STATS") <= 0 && stageLevel >= 15)
            {
                selectNumberCharacter = 1;
                unlockedCharacter();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //Function Prepare Character
    public void prepareCharacters()
    {
        for (int i = 0; i < amountCharacter; i = i + 1)
        {
            GameObject addCharacter = Instantiate(characterDisplay[i], this.transform.position, Quaternion.identity);
            addcharacterDisplay.Add(addCharacter);            
        }
    }

    //Function Select Character
    public void selectCharacter(int selectNum)
    {
        selectNumberCharacter = selectNum; 

        for (int i = 0; i < addedCharacterList.Length; i = i + 1)
        {
            if (selectNumberCharacter == i)
            {
                addedCharacterList[i].transform.GetChild(2).gameObject.SetActive(true);
                addcharacterDisplay[i].SetActive(true);
                characterDetail[i].SetActive(true);
            }
            else
            {
                addedCharacterList[i].transform.GetChild(2).gameObject.SetActive(false);
                addcharacterDisplay[i].SetActive(false);
                characterDetail[i].SetActive(false);
            }
            
        }

        if (selectNumberCharacter == 0)
        {
            NameChar.text = "RHINO GUARD";
        }
        
        if (selectNumberCharacter == 1)
        {
            NameChar.text = "RHINOFR GUARD";
        }
        


    }

    //Function Select Button
    public void SelectButton()
    {
        // && binds before ||, so this reads as (unlocked and pick 1) or pick 0. Character 0 always
        // loads, and character 1 loads only after "RHINOFR_STATS" reaches 1.
        if (PlayerPrefs.GetInt("RHINOFR_STATS") >= 1 && selectNumberCharacter ==1 ||  selectNumberCharacter ==0)
        {
            PlayerPrefs.SetInt("CHOOSED_CHARACTER", selectNumberCharacter);
            loadingScript.goLoading() ;
            
        }
        else
        {
            // Otherwise the confirmation panel becomes a lock notice. The second button is hidden
            // so only "Okay" is offered, and buyConfirmation shows that button again.
            uiConfirmation.SetActive(true);
            uiConfirmation.transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "Rhinofire Guard is locked. Unlock this with your helmet!";
            uiConfirmation.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Okay";
           uiConfirmation.transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
           
        }
    }

    //Function BuyIt
    public void BuyIt()
    {
       getHelmet = PlayerPrefs.GetInt("COINS");
       
        //FIREGUARD
        if (selectNumberCharacter == 1 )
        {
            // With 45000 coins, unlockedCharacter runs and 15000 is saved back. With 20000, the
            // store page opens and the prompt closes. Any pick other than 1 does nothing here.
            if (getHelmet >= 30000)
            {
                selectNumberCharacter = 1;
                unlockedCharacter();
                uiConfirmation.SetActive(false);
                getHelmet = getHelmet - 30000;
                PlayerPrefs.SetInt("COINS", getHelmet);


            }
            else
            {
                setMenu.storePageShow();
                CancelConfirmation();
            }            
        }
    }

    //Function buyConfirmation
    public void buyConfirmation()
    {
        uiConfirmation.SetActive(true);
        // The lock notice may have hidden the second button.
        uiConfirmation.transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
        getHelmet = PlayerPrefs.GetInt("COINS");
        // Uses the same 30000 threshold as BuyIt, so the second button's label, "Buy" or "Shop",
        // matches the branch BuyIt takes for the same balance.
        if (getHelmet >= 30000)
        {
            uiConfirmation.transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "Your helmet is " + getHelmet + ". Do you want continue with buying?";
            uiConfirmation.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Back";
            uiConfirmation.transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Buy";
        }
        else
        {
            uiConfirmation.transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "Sorry, your helmet is not enough. Click on the shop to buy more.";
            uiConfirmation.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Back";
            uiConfirmation.transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Shop";
        }
    }

    //Function CancelConfirmation
    public void CancelConfirmation()
    {
        uiConfirmation.SetActive(false);
    }

    //Function unlockedCharacter
    public void unlockedCharacter()
    {
      
        if (selectNumberCharacter == 1)
        {
            addedCharacterList[1].transform.GetChild(1).transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(false);
            // Saving 1 is what Start, SelectButton and hideUiUnlocked test for. selectCharacter(1)
            // then shows character 1's display and detail.
            PlayerPrefs.SetInt("RHINOFR_STATS", 1);
            selectNumberCharacter = 1;
            selectCharacter(1);

        }
        
        // The banner is shown whatever the pick.
        uiUnlocked.SetActive(true);

    }

    public void hideUiUnlocked()
    {
        uiUnlocked.SetActive(false);
        // Each time the banner closes while character 1 is saved as unlocked, a new copy of
        // effectBuydisplay is spawned and the detail's child 1 is hidden.
        if (PlayerPrefs.GetInt("RHINOFR_STATS") == 1)
        {
            Instantiate(effectBuydisplay);
            characterDetail[1].transform.GetChild(1).gameObject.SetActive(false);
        }

      
    }
}
