/*
 * Shows the configured languages as a list and reports the picked one through closeCB as the
 * integer value of its LanguageType, while the close button reports 10. Listeners are wired on the
 * first Init only, and the list is rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Language : MonoBehaviour 
{
	public CallbackWithInt closeCB;
	public Text[] mText;
	public Button[] mBtn;
	public LanguageType[] languageDatas;
	public Item_PropList m_LanguageList;

	private bool inited;
	
	public void Init ()
	{
		if (!inited) 
		{
			m_LanguageList.itemIntCB = new CallbackWithInt (LanguageClicked);
			inited = true;
			mBtn [0].onClick.RemoveAllListeners ();
			mBtn [0].onClick.AddListener (delegate {closeCB(10);});
			mText[0].color = ColorDefine.colorBlackText;
		}
		List<System.Object> datas = new List<System.Object> ();
		for (int i = 0; i < languageDatas.Length; i++) 
		{
			datas.Add (languageDatas[i]);
		}
		m_LanguageList.Init (datas);
		mText [0].text = Game.Language.ConvertText ("YuYan");
	}

	public void LanguageClicked (int index)
	{
		if (closeCB != null) 
		{
			// The list was filled from languageDatas in order, so the item index maps straight
			// back to that array.
			closeCB.Invoke((int)languageDatas[index]);
		}
	}
}
