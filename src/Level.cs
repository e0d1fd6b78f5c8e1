using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour
{
    /// <summary>
    /// Spawn points for this level.
    /// </summary>
    public List<Transform> bornPointList;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Empty per-frame and per-tick hooks.
    /// </summary>
    public void OnFrameUpdate()
    {
    }

    public void OnTimeUpdate(float deltaTime)
    {

    }

}
