/*
 * Streams ground tiles along Z in front of the Player-tagged object. Start lays out
 * amnTilesOnScreen tiles. Update compares the player's Z with spawnZ, the Z where the next tile
 * goes, then calls SpawnTile and RemoveTile, so the queue in activeTiles slides forward at a
 * constant length. SpawnTile chooses a prefab set from level, which Update copies each frame from
 * GameManager.dificultLevel. The three random pickers share lastPrefabIndex, so the next random
 * pick never repeats the one before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundManager : MonoBehaviour
{
    public GameObject[] groundPrefabsEasy;
    public GameObject[] groundPrefabsMedium;
    /// <summary>
    /// Serves both the fixed starting tiles picked by index and the random pool used from level 10
    /// on.
    /// </summary>
    public GameObject[] groundPrefabs;
    public GameObject groundLastPrefabs;
    private Transform playerTransform;
    /// <summary>
    /// Z coordinate of the next tile; each SpawnTile advances it by tileLength.
    /// </summary>
    private float spawnZ;
    public float tileLength;
    public int amnTilesOnScreen;
    public float safeZone;
    private int lastPrefabIndex; // buat ngecek tile index yang terakhir kali di spawn

    private List<GameObject> activeTiles; //ngecek bahwa tile masih bekerja (sedang spawn)

    private GameManager gmScript;
    public float zPosition;
    public float yPosition;
    public int level;
    private void Start()
    {
        gmScript = GetComponent<GameManager>();
        activeTiles = new List<GameObject>();
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        for (int i = 0; i < amnTilesOnScreen; i++)
        {
            // The first two tiles are groundPrefabs[0]. They are placed with whatever level holds
            // before the first Update copies it from GameManager.
            if (i < 2)
               SpawnTile(0); // spawn prefabs pertamanya dimulai dari 0
            else
             SpawnTile();
        }
    }

    private void Update()
    {
        level = gmScript.dificultLevel;
        if (gmScript.dificultLevel < 31)
        {
            // For example, with safeZone 10, 5 tiles and tileLength 30, Start leaves spawnZ at
            // 150, so once the player's Z passes 10 a tile is added at 150 and the oldest is
            // destroyed; each later step needs 30 more units.
            if (playerTransform.position.z - safeZone > (spawnZ - amnTilesOnScreen * tileLength))
            {
                SpawnTile();
                RemoveTile();
            }
        }
        else
        {
            // From level 31 on the spacing becomes 90, and tiles are only added here, never
            // removed.
            amnTilesOnScreen = 1;
            tileLength = 90;
             // The extra 70 makes the next tile appear earlier: with spawnZ 270 and safeZone 10 it
             // spawns once the player's Z passes 120.
             if (playerTransform.position.z - safeZone > (spawnZ - amnTilesOnScreen * tileLength - 70))
            {
                SpawnTile();
          }
        }
    }
    /// <summary>
    /// An index of -1 means a random pick from the set for the current level; any other index is
    /// used directly in groundPrefabs. Each branch places the tile at X zPosition, at the prefab's
    /// own Y plus yPosition and at the prefab's Z plus spawnZ, then appends it to activeTiles.
    /// </summary>
    private void SpawnTile(int prefabsIndex = -1)
    {
        GameObject go;

            // Exactly level 31 gets groundLastPrefabs; levels above 31 fall into the level 10+
            // branch below.
            if (level == 31)
            {
                go = Instantiate(groundLastPrefabs);
                go.transform.SetParent(transform);
                var newyPos = new Vector3(zPosition, go.transform.position.y + yPosition, go.transform.position.z);
                go.transform.position = (newyPos) + Vector3.forward * spawnZ;
                spawnZ += tileLength;
                activeTiles.Add(go);
            }
            else
            {
                // The easy and medium branches pick from groundPrefabsEasy and groundPrefabsMedium.
                if (level <= 4)
                {
                    if (prefabsIndex == -1)
                        go = Instantiate(groundPrefabsEasy[RandomGroundIndexEasyLevel()]);
                    else
                    {
                        go = Instantiate(groundPrefabs[prefabsIndex]);
                        go.transform.SetParent(transform);
                    }
                    var newyPos = new Vector3(zPosition, go.transform.position.y + yPosition, go.transform.position.z);
                    go.transform.position = (newyPos) + Vector3.forward * spawnZ;
                    spawnZ += tileLength;
                    activeTiles.Add(go);
                }

                if (level >= 5 && level <= 9)
                {
                    if (prefabsIndex == -1)
                        go = Instantiate(groundPrefabsMedium[RandomGroundIndexMediumLevel()]);
                    else
                    {
                        go = Instantiate(groundPrefabs[prefabsIndex]);
                        go.transform.SetParent(transform);
                    }
                    var newyPos = new Vector3(zPosition, go.transform.position.y + yPosition, go.transform.position.z);
                    go.transform.position = (newyPos) + Vector3.forward * spawnZ;
                    spawnZ += tileLength;
                    activeTiles.Add(go);
                }
                if (level >= 10)
                {
                    if (prefabsIndex == -1)
                        go = Instantiate(groundPrefabs[RandomGroundIndex()]);
                    else
                    {
                        go = Instantiate(groundPrefabs[prefabsIndex]);
                        go.transform.SetParent(transform);
                    }
                    var newyPos = new Vector3(zPosition, go.transform.position.y + yPosition, go.transform.position.z);
                    go.transform.position = (newyPos) + Vector3.forward * spawnZ;
                    spawnZ += tileLength;
                    activeTiles.Add(go);
                }
            }
    }

    /// <summary>
    /// Tiles are appended in spawn order, so index 0 is the oldest, furthest behind the player.
    /// </summary>
    private void RemoveTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }

    private int RandomGroundIndex() //random prefabs untuk prefabs yg sudah di random
    {
        if (groundPrefabs.Length <= 1)
            return 0;

        int randomIndex = lastPrefabIndex;

        // randomIndex starts equal to lastPrefabIndex, so the loop draws at least once and keeps
        // drawing until the index differs; the length check above keeps a one-tile array from
        // looping forever.
        while (randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, groundPrefabs.Length);
        }
        lastPrefabIndex = randomIndex;
        return randomIndex;
    }

    //Random Spawn Level Easy
    private int RandomGroundIndexEasyLevel() //random prefabs untuk prefabs yg sudah di random
    {
        if (groundPrefabsEasy.Length <= 1)
            return 0;

        int randomIndex = lastPrefabIndex;

        while (randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, groundPrefabsEasy.Length);
        }
        lastPrefabIndex = randomIndex;
        return randomIndex;
    }

    private int RandomGroundIndexMediumLevel() //random prefabs untuk prefabs yg sudah di random
    {
        if (groundPrefabsMedium.Length <= 1)
            return 0;

        int randomIndex = lastPrefabIndex;

        while (randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, groundPrefabsMedium.Length);
        }
        lastPrefabIndex = randomIndex;
        return randomIndex;
    }
}
