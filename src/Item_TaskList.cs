/*
 * Task list container that adds empty Start and Update methods.
 */
using UnityEngine;

public class Item_TaskList : Item_GeneralList
{
    void Start()
    {

    }

    void Update()
    {

    }
}
