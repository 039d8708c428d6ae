/*
 * Stacks cloned notification UI objects under this object. Update drops destroyed entries, resets
 * the offset counters once the list is empty, trims the list past maxList and clones a
 * notification when ButtonKey is pressed. CloneUiInformation can also be called directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ListNotifiationsHorizontal : MonoBehaviour
{
    private PlayerMotor _player;
    private GameObject player;

    public List<GameObject> listNotif = new List<GameObject>();
    public List<GameObject> listSpell = new List<GameObject>();

    public int listCount;
    public float newPos;
    private float increasePos;

    public Vector3 newPosY = new Vector3(0f, 0f, 0f);

    public GameObject notificationEnemies;
    private GameObject newNotif;

    public int maxList;

    public string ButtonKey;

    public string GameObjectName;
    public bool forItem;
    public int ID_ITEM;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        _player = player.GetComponent<PlayerMotor>();

        increasePos = 70f;
    }

    // Update is called once per frame
    void Update()
    {
        // Removes destroyed notifications, which Unity reports as null.
        listNotif.RemoveAll(list_item => list_item == null);
        if (listNotif.Count == 0)
        {
            newPos = 0f;
            listCount = 0;
        }
        if (listNotif.Count > maxList)
        {
            // Only the list entry at index maxList is removed, one per frame; the GameObject
            // itself stays in the scene.
            listNotif.RemoveAt(maxList);
        }

        if (Input.GetKeyDown(ButtonKey))
        {
            CloneUiInformation();
        }
    }

    public void CloneUiInformation()
    {
        //clone notif
        newNotif = Instantiate(notificationEnemies, notificationEnemies.transform.position, Quaternion.identity);
        // Passing false keeps the template's values as local ones, so the clone sits where the
        // template sits relative to this object.
        newNotif.transform.SetParent(transform, false);
        listNotif.Insert(0, newNotif);
        newNotif.name = GameObjectName + listCount;
        listCount++;
        // Offsets grow by 70 per clone: the first stays put, the second moves down 70 and the
        // third 140. When listCount passes maxList, both counters return to 0 and that clone keeps
        // the template position.
        if (listCount > maxList)
        {
            newPos = 0f;
            listCount = 0;
        }
        else if (listNotif.Count == 1)
        {
            newPos = 0f;
            increasePos = 0f;
        }
        else
        {
            increasePos = 70f;
            newPos = newPos + increasePos;
            newPosY = new Vector3(0f, newPos, 0f);
            newNotif.transform.position = newNotif.transform.position - newPosY;
        }
    }

    /// <summary>
    /// Moves each clone up instead of down and shares newPos with CloneUiInformation; Update zeroes
    /// newPos whenever listNotif is empty.
    /// </summary>
    public void CloneUiInformationSpell()
    {
        //clone notif
        newNotif = Instantiate(notificationEnemies, notificationEnemies.transform.position, Quaternion.identity);
        newNotif.transform.SetParent(transform, false);
        listSpell.Insert(0, newNotif);
        increasePos = 70f;
        newPos = newPos + increasePos;
        newPosY = new Vector3(0f, newPos, 0f);
        newNotif.transform.position = newNotif.transform.position + newPosY;
    }
}
