/*
 * Sign-in list container that adds empty Start and Update methods.
 */
using UnityEngine;

public class Item_SignList : Item_GeneralList
{

    void Start()
    {

    }

    void Update()
    {

    }
}
