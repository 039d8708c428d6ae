/*
 * Drives the transition from a menu into a game or tutorial scene. goLoading or goTutorial start
 * the hide animations, the start sound and the background music fade. LoadNewScene then waits a
 * second and loads the scene asynchronously while the slider and text show progress. Which scene
 * goLoading picks depends on the PlayTutorial value in PlayerPrefs, which Update re-reads every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;


public class LoadingBarScript : MonoBehaviour
{
    private bool loadScene;

    public string LoadingSceneName;
    public string LoadingSceneTutorial;

    public TextMeshProUGUI loadingText;

    public Slider sliderBar;

    public int getTutorial;

    public GameObject rightSideUi;
    private Animator rsAnimator;

    public GameObject leftSideUi;
    private Animator lsAnimator;

    public GameObject loadingBackground;
    private Animator lbAnimator;

    private bool goAnim;
    private float timerAnim;

    public GameObject backsound;
    private AudioSource backSoundSource;
    public float fadeOutSoundTimer;
    bool fadeOutSound;


    public GameObject startGameSound;
    AudioSource startGameSoundSource;

    public bool tutorial;


    // Start is called before the first frame update
    void Start()
    {
        rsAnimator = rightSideUi.gameObject.GetComponent<Animator>();
        lsAnimator = leftSideUi.gameObject.GetComponent<Animator>();
        lbAnimator = loadingBackground.gameObject.GetComponent<Animator>();

        loadingBackground.SetActive(false);

        backSoundSource = backsound.GetComponent<AudioSource>();
        startGameSoundSource = startGameSound.GetComponent<AudioSource>();

        sliderBar.gameObject.SetActive(false);

        getTutorial = PlayerPrefs.GetInt("PlayTutorial");

    }

    // Update is called once per frame
    void Update()
    {
        getTutorial = PlayerPrefs.GetInt("PlayTutorial");

        if (fadeOutSound == true)
        {
            // The volume follows the timer, which drops 100 units per second and stops at -60, so
            // the fade lasts about (start value + 60) / 100 seconds.
            fadeOutSoundTimer -= Time.deltaTime * 100;
            backSoundSource.volume = (fadeOutSoundTimer);

            if (fadeOutSoundTimer <= -60f)
            {
                fadeOutSoundTimer = -60f;
                fadeOutSound = false;
            }
        }

    }

    IEnumerator LoadNewScene(string sceneName)
    {
        //delay untuk animasi menghilang
        yield return new WaitForSeconds(1);

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            sliderBar.gameObject.SetActive(true);

            // Async loading reports progress up to 0.9 before the scene activates, so dividing by
            // 0.9 maps that to 0–1; for example, 0.45 becomes 0.5 and shows 50%.
            float progress = Mathf.Clamp01(async.progress / 0.9f);

            sliderBar.value = progress;

            float valueLoading = progress * 100f;

            loadingText.text = valueLoading.ToString("0") + "%";

            yield return null;
        }
    }

    /// <summary>
    /// Switches both side panels from Show to Hide and the loading background from FadeOut to
    /// FadeIn.
    /// </summary>
    void animation()
    {
        //animasi menampilkan
        lsAnimator.SetBool("Hide", true);
        lsAnimator.SetBool("Show", false);

        rsAnimator.SetBool("Hide", true);
        rsAnimator.SetBool("Show", false);

        lbAnimator.SetBool("FadeIn", true);
        lbAnimator.SetBool("FadeOut", false);
    }

   
    void sound()
    {
    }

    public void goLoading() // digunakan pada button play
    {
        loadingBackground.SetActive(true);
        fadeOutSound = true;

        //animasi
        animation();

        startGameSoundSource.playOnAwake = true;
        startGameSoundSource.Play();

        loadScene = true;
        loadingText.text = "0 %";

        // GetInt returns 0 for a missing key, so until PlayTutorial is set above 1 the play button
        // loads the tutorial scene.
        if (getTutorial <= 1)
        {
            StartCoroutine(LoadNewScene(LoadingSceneTutorial));
            tutorial = true;
        }
        else
        {
            StartCoroutine(LoadNewScene(LoadingSceneName));
            tutorial = false;
        }

    }

    /// <summary>
    /// Unlike goLoading, it leaves loadingBackground's active state unchanged and always loads
    /// LoadingSceneTutorial.
    /// </summary>
    public void goTutorial() // digunakan pada button tutorial
    {
        fadeOutSound = true;


        //animasi
        animation();

        startGameSoundSource.playOnAwake = true;
        startGameSoundSource.Play();

        loadScene = true;
        loadingText.text = "0 %";
        StartCoroutine(LoadNewScene(LoadingSceneTutorial));

    }
}
