/*
 * A list of mail rows that takes all its behaviour from Item_GeneralList and leaves Start and
 * Update empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class Item_MailList:Item_GeneralList
{
	void Start(){}
	void Update(){}
}
