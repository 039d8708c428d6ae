    /*
     * Shows the online leaderboard and reports the stored best distance to the server. Every
     * waitTime seconds, GetDataLeaderboard fetches the list and splits it on ';'. It then either
     * rebuilds the rows through cloneListUser or switches the UI to offline, and it sets
     * Create_Account.connection either way. showLeaderboard opens the panel, posts the player's
     * best distance through UpdateLeaderboard, and calls refresh. refresh destroys the existing
     * rows so the next poll can rebuild them. The rows live in listUser, and destroyed entries are
     * pruned as null.
     */
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using TMPro;
	using UnityEngine.Networking;
	using UnityEngine.UI;

    public class LeaderboardManager : MonoBehaviour
    {
        public string domain;
		private string URLBaseGet;
		private string URLBaseUpdate;
		public string[] userData;
        public GameObject LeaderboardsPanel;
        public GameObject ListUsers;
        GameObject newListUsersClone;
        int number;
        float newPos;
        public int userCount;
        public GameObject LeaderboardPanel;
        public int inputDistance;
        public string inputUsername;
        public string inputWhereField;
        public string inputWhereCondition;
        string GetUsername;
        public TextMeshProUGUI NameUser;
        int GetBestDistance;
        int bestDistanceUpdate;
        int listUserCount;
        public List<GameObject> listUser = new List<GameObject>();
        public bool refreshList;
        float timerRefresh;
        public string userId;
        public string usernameUpdate;
        public string besdistanceUpdate;
        public GameObject listLeaderboard;
        public GameObject loadingImage;
		public Create_Account createaccount;
		public GameObject internetStatusUi;
		public TextMeshProUGUI needInternetText;
		public GameObject warningIcon;

		private void Awake()
		{
			
			// Awake fills NameUser from PlayerPrefs and sets the where field to "username" before
			// the first update post. It builds URLBaseUpdate here so that the post has an
			// endpoint.
			NameUser.text = PlayerPrefs.GetString("USERNAME");
			inputWhereField = "username";
			LeaderboardPanel.SetActive(false);
			URLBaseUpdate = this.domain + "/update_leaderboard.php";
			UpdateLeaderboard(NameUser.text, GetBestDistance, inputWhereField, inputWhereCondition);
		}
        void Start()
        {
			URLBaseGet = this.domain + "/leaderboard.php";
			URLBaseUpdate = this.domain + "/update_leaderboard.php";
			UpdateLeaderboard(inputUsername, GetBestDistance, inputWhereField, inputWhereCondition);
			refresh();
            // The polling loop never ends. It runs until this object is disabled or destroyed,
            // with 5 seconds between requests.
            StartCoroutine(GetDataLeaderboard(5f));
			// The warning icon appears only when PlayTutorial is stored as 2 or higher.
			// hideLeaderboard turns it off again.
			if (PlayerPrefs.GetInt("PlayTutorial") >= 2){
				warningIcon.gameObject.SetActive(true);
			}
			else{
				warningIcon.gameObject.SetActive(false);
			}
        }

        void Update(){
			NameUser.text = PlayerPrefs.GetString("USERNAME"); 
            // listUserCount keeps the count from the previous frame before userCount is recomputed
            // from userData.
            listUserCount = userCount;
            userCount = userData.Length;
            // Destroyed rows turn into null entries, so they are pruned here each frame.
            listUser.RemoveAll(list_item => list_item == null);

            if(refreshList){
				loadingImage.transform.GetChild(0).Rotate(Vector3.back * 3);
            }
        }

        /// <summary>
        /// This returns the text after index, up to the next '|'. For example, for
        /// "username:bob|bestdistance:120", the index "bestdistance:" gives "120" and "username:"
        /// gives "bob".
        /// </summary>
        string GetValueData (string data, string index){
            string value = data.Substring(data.IndexOf(index) + index.Length);
            if (value.Contains("|")){
                value = value.Remove(value.IndexOf("|"));
            }
            return value;
        }
        IEnumerator GetDataLeaderboard(float waitTime){
            
            while (true){
                
                WWW users = new WWW(URLBaseGet);
                yield return users;
                string userDataString = users.text;
                // Each ';'-separated piece is one user record.
                userData = userDataString.Split(';');
                userCount = userData.Length;
				if (users.error != null){
					refreshList = false;
					// This flag is what Create_Account.Update reads to choose its status message.
					createaccount.connection = false;
					loadingImage.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = "No internet connection.";
					internetStatusUi.transform.GetChild(0).GetComponent<Image>().color = new Color(0.4811321f, 0.4811321f, 0.4811321f, 1);
					internetStatusUi.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Offline";
					needInternetText.text = "You need internet connection to update your rank!";
				}
                else{ 
					createaccount.connection = true;
					cloneListUser(userCount);
					internetStatusUi.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Online";
					internetStatusUi.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 0.9400504f, 0.4764151f, 1);
					needInternetText.text = string.Empty;
				}
				yield return new WaitForSeconds(waitTime);
            }

        }

        public void cloneListUser(int amount){
            refreshList = false;
            loadingImage.SetActive(false);
            refreshList = false;
            // The loop stops at userCount - 1, so the last split piece is never drawn. For
            // example, "a;b;c;" splits into 4 pieces and gives 3 rows.
            for (int i = 0; i < userCount -1; i++)
            { 
                number = i+1;
                newListUsersClone = Instantiate(ListUsers, LeaderboardsPanel.transform);
                newListUsersClone.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = number.ToString();
                newListUsersClone.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = (GetValueData(userData[i], "username:"));
                newListUsersClone.transform.GetChild(3).GetComponent<TextMeshProUGUI>().text = (GetValueData(userData[i], "bestdistance:") + "m");
                // The row whose name matches the stored USERNAME gets a darker background to mark
                // the local player.
                if (PlayerPrefs.GetString("USERNAME") == newListUsersClone.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text){
                    newListUsersClone.transform.GetChild(0).GetComponent<Image>().color = new Color(0.2834194f, 0.3113208f, 0.3054946f, 1f);
                }
				
				// Ranks 1, 2 and 3 switch on child 0, 1 or 2 of the row's child 4, one marker per
				// rank.
				if(number == 1){
					newListUsersClone.transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(true);
				}
				if(number == 2){
					newListUsersClone.transform.GetChild(4).transform.GetChild(1).gameObject.SetActive(true);
				}
				if(number == 3){
					newListUsersClone.transform.GetChild(4).transform.GetChild(2).gameObject.SetActive(true);
				}
				listUser.RemoveAll(list_item => list_item == null);
                listUser.Add(newListUsersClone.gameObject);
                // When rows from an earlier poll are still listed, the list grows past userCount -
                // 1 and the new clone is destroyed. This keeps repeated polls from stacking
                // duplicate rows until refresh clears the old ones.
                if (listUser.Count > userCount - 1)
                {
                    listUser.RemoveAll(list_item => list_item == null);
                    
					Destroy(newListUsersClone.gameObject);
                }
                
            }
        }
		public void refresh()
		{
			refreshList = true;
			loadingImage.SetActive(true);
			loadingImage.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = "Wait a sec...";
            refreshList = true;
            
            foreach (GameObject list in listUser)
            {
                // Only objects tagged ListUserLeaderboard are destroyed. Their list entries become
                // null and are removed later.
                if (list.gameObject.tag == "ListUserLeaderboard" && list.gameObject != null && listUser.Count > 0){
                    listUser.RemoveAll(list_item => list_item == null);
                    Destroy(list.gameObject);

                }
            }
            
		}

        /// <summary>
        /// WF and WC name the field and value that the server uses to pick the record. The request
        /// starts here, but its response is never awaited or read.
        /// </summary>
        public void UpdateLeaderboard(string username, int userDistance, string WF, string WC){
            WWWForm form = new WWWForm();
            form.AddField("addusername", username);
            form.AddField("adddistance", userDistance);
			form.AddField("wherefield", WF);
			form.AddField("wherecondition", WC);
            
            WWW www = new WWW(URLBaseUpdate, form);
        }



        public void showLeaderboard(){
            LeaderboardPanel.SetActive(true);
            refreshList = true;
            GetBestDistance = PlayerPrefs.GetInt("BEST_DISTANCE");
            GetUsername = PlayerPrefs.GetString("USERNAME");
            inputUsername = GetUsername;
			// The where condition is the stored username, so the update targets this player's own
			// record.
			inputWhereCondition = GetUsername;
            UpdateLeaderboard(inputUsername, GetBestDistance, inputWhereField, inputWhereCondition);
			refresh();
        }
		public void hideLeaderboard(){
			warningIcon.gameObject.SetActive(false);
			LeaderboardPanel.SetActive(false);
		}
}
