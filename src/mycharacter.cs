/*
 * Spawns the character chosen in PlayerPrefs under parentChar and gives this object an Animator
 * with the configured controller and avatar.
 */
using UnityEngine;

public class mycharacter : MonoBehaviour
{

    public GameObject[] CharacterList;

    public GameObject[] characterAbility;

    public Transform parentChar;

    private GameObject choosedCharacter;

    public Animator anim;

    public RuntimeAnimatorController animController;

    public Avatar animAvatar;

    public int choosedNumCharacter; 

    void Awake()
    {
        // A missing CHOOSED_CHARACTER key reads as 0, the first entry of CharacterList.
        choosedNumCharacter = PlayerPrefs.GetInt("CHOOSED_CHARACTER");
       choosedCharacter = Instantiate(CharacterList[choosedNumCharacter], parentChar);
        // Renaming drops the "(Clone)" suffix that Instantiate adds.
        choosedCharacter.name = CharacterList[choosedNumCharacter].name;


        gameObject.AddComponent<Animator>();
        anim = GetComponent<Animator>();
        anim.runtimeAnimatorController = animController;
        anim.avatar = animAvatar;

        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
