/*
 * Lets the player pick a leaderboard username once and shows connection status while they do.
 * Start shows the creation panel only when no USERNAME is stored in PlayerPrefs. Update picks the
 * status message from the connection flag, which LeaderboardManager sets after each poll.
 * createButton checks the name length and starts AddUser. AddUser posts the name to the insert
 * endpoint and, when the server replies "0", stores the name and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class Create_Account : MonoBehaviour
{
	public string domain;
	private string URLBase;
	private string URLBaseGet;
    public string[] userData;
    public int inputUserID;
    public int inputDisntance;
    public TMP_InputField inputFieldUsername;
	public List<string> usernameDb = new List<string>(); 
    public GameObject panelCreateUser;
    int countUserData;
	private int countUsernameDB;
	public TextMeshProUGUI notifRed;
	public TextMeshProUGUI notifConnection;
	public bool fail;
	public LeaderboardManager leaderboard;
	public bool connection;
	public GameObject buttonCreeate;

	// Start is called before the first frame update
	void Start()
	{
		// Both endpoints are built from domain here, so domain must be set in the Inspector before
		// Start runs.
		URLBase = this.domain + "/insert_leaderboard.php";
		URLBaseGet = this.domain + "/leaderboard.php";
		notifRed.text = string.Empty;
		if(PlayerPrefs.GetString("USERNAME") == string.Empty){
			panelCreateUser.SetActive(true);
		}else
		{
			panelCreateUser.SetActive(false);
		}
	
	}
	void Update(){
		
		// The offline message shows only while connection is false. Once a poll succeeds,
		// connection stays true even if reachability drops later.
		if(Application.internetReachability == NetworkReachability.NotReachable && connection == false){
			notifConnection.text = "No internet connection.";
			notifConnection.color = new Color(224f/255f, 73f/255f, 73f/255f, 1f);
		}
		else if(connection == true){
			notifConnection.text = "Usernames can't be changed, make sure to pick what you want.";
			notifConnection.color = new Color(1f, 1f, 1f, 0.5f);
		} else{
			notifConnection.text = "Connecting to server ...";
			notifConnection.color = new Color(224f/255f, 73f/255f, 73f/255f, 1f);
		}
	
	}

    IEnumerator AddUser(int userID, string username, int userDistance)
    {
        WWWForm form = new WWWForm();
        form.AddField("adduserid", userID);
        form.AddField("addusername", username);
        form.AddField("adddistance", userDistance);

        WWW www = new WWW(URLBase, form);
        yield return www;

        Debug.Log(www.text);
		// The server reply is compared as plain text. "0" is taken as success, and only then is
		// the typed name saved, so a taken name leaves USERNAME empty and the panel open.
		if(www.text == "0"){
			notifRed.text = "wait a sec...";
			panelCreateUser.SetActive(false);
			PlayerPrefs.SetString("USERNAME", inputFieldUsername.text);
		} if(www.text == "name_already_exists"){
			notifRed.text = "name has taken!";
		}
        if(www.error != null){
			Debug.Log("Offline");
		}
		else
		{
			Debug.Log("Connected");
		}
    }

	public void createButton(){
		// A name is accepted at 4 to 13 characters inclusive. For example, "abc" (3) fails this
		// test and "abcd" (4) passes.
		if(inputFieldUsername.text.Length >= 4 && inputFieldUsername.text.Length <= 13){
			StartCoroutine(AddUser(inputUserID,inputFieldUsername.text, inputDisntance));
			// The coroutine is still waiting on the request at this point, so this reads whatever
			// notifRed held before the click, such as text left by an earlier "0" reply.
			if(notifRed.text == "wait a sec...")
			{
				buttonCreeate.GetComponent<Button>().enabled = false;
				buttonCreeate.GetComponent<clickSound>().enabled = false;
			}
		}
		else if(!connection){
			notifRed.text = "Need internet connection.";
		}
		else if(inputFieldUsername.text.Length <= 4){
			notifRed.text = "requires more than 4 characters!";
		}
		else if(inputFieldUsername.text.Length >= 14){
			notifRed.text = "name is too long!";
		}

	}

}
