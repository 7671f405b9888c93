using UnityEngine;

/// <summary>
/// This script is used to spawn clouds on random intervals from a set position
/// </summary>
public class RandomCloudSpawner : MonoBehaviour
{
    /// <summary>
    /// Data Structure that will contain mapping between cloud prefab and animation speed
    /// </summary>
    public CloudSpawnData[] CloudData;
    public Transform[] SpawnPoints;

    private float _timeCounter;
    private float _rndCloudSpawnTime = 1000f;

    void Awake()
    {
        GenerateRndCloudSpawnTime();
    }

	// Update is called once per frame
	void Update () 
    {
        _timeCounter += Time.deltaTime;

        if (_timeCounter >= _rndCloudSpawnTime)
        {
            _timeCounter = 0f;
            GenerateRndCloudSpawnTime();
            SpawnRandomCloud();
        }
	}


    void GenerateRndCloudSpawnTime()
    {
        _rndCloudSpawnTime = Random.Range(1,4);
    }

    void SpawnRandomCloud()
    {
        SpawnCloud(Random.Range(0, CloudData.Length), Random.Range(0, SpawnPoints.Length));
    }

    /// <summary>
    /// Actual spawning code which will spawn the cloud 'prefab' 'SpawnPoints[SpawnPointID]' position with animation speed
    /// given in the 'CloudData'
    /// </summary>
    /// <param name="CloudID">The id representing the value in the 'CloudData'</param>
    /// <param name="SpawnPointID">ID representing the spawn point location in the 'SpawnPoints'</param>
    void SpawnCloud(int CloudID, int SpawnPointID) 
    {
        GameObject _cloudObjectInst = Instantiate(CloudData[CloudID].CloudPrefab, SpawnPoints[SpawnPointID].position, Quaternion.identity) as GameObject;
        _cloudObjectInst.GetComponent<CloudDestroyer>().Speed = CloudData[CloudID].AnimSpeed;
    }
}

/// <summary>
/// Data structure to hold info True prefab values and animation values
/// </summary>
[System.Serializable]
public class CloudSpawnData
{
    public GameObject CloudPrefab;
    public float AnimSpeed = 3f;
}
