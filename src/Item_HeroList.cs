/*
 * Adds nothing to Item_GeneralList; all behaviour comes from the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_HeroList : Item_GeneralList
{
}
