/*
 * Spawns a single airplane after a random delay. Start seeds a System.Random and launches
 * SpawnCoroutine, which sets the delay bounds, waits, then instantiates the prefab under this
 * object and hands it the waypoint list. The loop makes only one pass because oneShot is set
 * before spawning.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using UnityEngine;

public class AirplaneManager : MonoBehaviour
{
    [SerializeField] private List<Transform> wayPoints;
    [SerializeField] private AirplaneMoves airplanePrefabs;
    [SerializeField] private AirplaneMoves airplaneInScene;
    [SerializeField] private System.Random randomNumber;    
    private bool oneShot;
    [SerializeField] private float min;
    [SerializeField] private float max;

    // Start is called before the first frame update
    private void Start()
    {
        randomNumber = new System.Random();
        StartCoroutine(SpawnCoroutine());
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private void ComputeMin()
    {
        if (Singleton<Variables>.Instance.SessionTimeLimited)
        {
            // With a limited session the delay falls just before SessionTime runs out: SessionTime
            // 120 gives a window of 119.1 to 119.9 seconds. Otherwise the window is 60 to 180
            // seconds.
            min= Singleton<Variables>.Instance.SessionTime-0.9f;
            return;
        }

        min = 60f;
    }
    
    private void ComputeMax()
    {
        if (Singleton<Variables>.Instance.SessionTimeLimited)
        {
            max= Singleton<Variables>.Instance.SessionTime-0.1f;
            return;
        }

        max = 180f;
    }
    
    private float NextFloat()
    {
        // NextDouble is in [0,1), so the result lies in [min, max). Both bounds are recomputed
        // right before this call.
        return (float)(randomNumber.NextDouble() * (max - min)+min);
    }

    private IEnumerator SpawnCoroutine()
    {
        while (!oneShot)
        {
            ComputeMin();
            ComputeMax();
            var timer = NextFloat();
            yield return new WaitForSeconds(timer);
            oneShot= true;
            SpawnObject();
        }
    }

    private void SpawnObject()
    {
        airplaneInScene = Instantiate(airplanePrefabs);
        airplaneInScene.gameObject.transform.SetParent(this.gameObject.transform);
        airplaneInScene.WayPoints = wayPoints;
    }
}
