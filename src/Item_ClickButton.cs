/*
 * A MonoBehaviour whose Start and Update methods are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_ClickButton : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
