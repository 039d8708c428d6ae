/*
 * Awake takes the starting level from PlayerPrefs. Start finds the player's PlayerMotor and
 * records its z, from which distanceRun measures. Update shows the game-over panel once the player
 * has died; otherwise it recomputes the level from distance and counts the level-up panel down
 * with Time.deltaTime. pauseGame toggles Time.timeScale between 0 and 1, and endPanelShow saves
 * through savePoint before showing the end panel.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Keeps the run's level, coins and panels. The level starts at FIRST_LEVEL and rises by one for
/// every 100 units the player runs, up to 31; the level-up panel shows for 2 seconds.
/// </summary>
public class GameManager : MonoBehaviour
{
    public int dificultLevel;
    public bool levelUpPanel;
    public int countCoin;
    public bool countPaused;

    public GameObject levelUpPanelUI;
    public TextMeshProUGUI levelUpText;
    public GameObject gameOverPanel;
    public GameObject endPanel;

    PlayerMotor _player;
    int firstLevel;
    float startZ;
    float levelUpTimer;
    bool paused;

    // Awake runs before every Start, which read dificultLevel.
    void Awake()
    {
        // A missing key reads as 0, so with no saved level the run starts at 1.
        firstLevel = PlayerPrefs.GetInt("FIRST_LEVEL");
        if (firstLevel < 1)
        {
            firstLevel = 1;
        }
        dificultLevel = firstLevel;
        levelUpPanelUI.SetActive(false);
        gameOverPanel.SetActive(false);
        endPanel.SetActive(false);
    }

    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
        startZ = _player.transform.position.z;
    }

    void Update()
    {
        // After death the game-over panel stays on and the level stops changing.
        if (_player.died)
        {
            gameOverPanel.SetActive(true);
            return;
        }

        // For example, a first level of 5 and 250 units run give 5 + 250 / 100 = 7. The level
        // never drops, since only a higher value replaces it.
        int level = Mathf.Min(31, firstLevel + distanceRun() / 100);
        if (level > dificultLevel)
        {
            dificultLevel = level;
            levelUpPanel = true;
            levelUpTimer = 2f;
            levelUpText.text = "LEVEL " + dificultLevel;
            levelUpPanelUI.SetActive(true);
        }

        if (levelUpPanel)
        {
            levelUpTimer -= Time.deltaTime;
            if (levelUpTimer <= 0f)
            {
                levelUpPanel = false;
                levelUpPanelUI.SetActive(false);
            }
        }
    }

    int distanceRun()
    {
        return (int)(_player.transform.position.z - startZ);
    }

    public void pauseGame()
    {
        paused = !paused;
        Time.timeScale = paused ? 0f : 1f;
    }

    public void savePoint()
    {
        // Coins add up, so calling savePoint twice adds countCoin twice. Best distance and last
        // level keep the larger value, and the current level is overwritten.
        PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") + countCoin);
        PlayerPrefs.SetInt("BEST_DISTANCE", Mathf.Max(PlayerPrefs.GetInt("BEST_DISTANCE"), distanceRun()));
        PlayerPrefs.SetInt("LAST_LEVEL", Mathf.Max(PlayerPrefs.GetInt("LAST_LEVEL"), dificultLevel));
        PlayerPrefs.SetInt("CURRENT_LEVEL", dificultLevel);
    }

    public void endPanelShow()
    {
        savePoint();
        endPanel.SetActive(true);
    }
}
