/*
 * Makes the assigned store page active when storePageShow is called.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
    public GameObject storePage;

    public void storePageShow()
    {
        storePage.SetActive(true);
    }
}
