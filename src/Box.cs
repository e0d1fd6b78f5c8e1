using UnityEngine;

public class Box : MonoBehaviour
{
    /// <summary>
    /// Identifies the box passed to Hero.boxCallBack.
    /// </summary>
    public int boxID;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
