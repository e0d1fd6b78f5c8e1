using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds no behaviour to the list base.
/// </summary>
public class Item_EquipList : Item_GeneralList
{
    // Use this for initialization
    void Start () 
	{
	
	}

    // Update is called once per frame
    void Update () 
	{
	
	}
}
