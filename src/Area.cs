using System.Collections.Generic;
using UnityEngine;

public class Area : MonoBehaviour
{
    /// <summary>
    /// Spawn points and path points for this area.
    /// </summary>
    public List<Transform> bornPointList;
    public List<Transform> pathPointList;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The door methods are empty hooks.
    /// </summary>
    public void OpenEntranceDoor()
    {
    }

    public void OpenExitDoor()
    {
    }

    public void CloseEntranceDoor()
    {
    }

    public void CloseExitDoor()
    {
    }
}
