/*
 * Counts runs of Start in the saved "RateUs" key and shows the rating panel when that total is 5,
 * 10, 20, 30 or 50. giveRate and cancelRate both lead to Update hiding the panel 0.3 seconds
 * later.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{
    public int countRateUs;
    public int getCountRate;
    public GameObject RateUsPanelUI;
    public bool cancel;

    private string ANDROID_RATE_URL = "https://play.google.com/store/apps/details?id=com.fenrovex.angrywarlord1";
    private float timerCancel;


    // Start is called before the first frame update
    void Start()
    {
        RateUsPanelUI.SetActive(false);

        countRateUs = countRateUs + 1;
        getCountRate = PlayerPrefs.GetInt("RateUs");
        // If countRateUs starts at 0, a saved total of 4 becomes 5 here, is written back, and
        // opens the panel below.
        getCountRate = getCountRate + countRateUs;
        PlayerPrefs.SetInt("RateUs", getCountRate);
        if (getCountRate == 5 || getCountRate == 10 || getCountRate == 20 || getCountRate == 30 || getCountRate == 50)
        {
            openPanelRate();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (getCountRate >= 80)
        {
            countRateUs = 0;
        }

        if (cancel == true)
        {
            timerCancel += Time.deltaTime;
            if (timerCancel >= 0.3f)
            {
                RateUsPanelUI.SetActive(false);
                timerCancel = 1f;
                cancel = false;
            }







        }
    }

    public void giveRate()
    {
        Application.OpenURL(ANDROID_RATE_URL);
        cancelRate();
        
    }
    public void openPanelRate()
    {
        RateUsPanelUI.SetActive(true);
        cancel = false;
        // The close step leaves the timer at 1, so it is reset here so that a later cancel waits
        // the full 0.3 seconds again.
        timerCancel = 0f;
    }

    public void cancelRate()
    {
        cancel = true;
    }
}
