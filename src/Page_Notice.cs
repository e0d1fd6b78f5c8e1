/*
 * Joins every notice into mText[0] as its title, then its text, then a blank line, and the first
 * button reports 0 through closeCB.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Notice : MonoBehaviour 
{
	public CallbackWithInt closeCB;
	public Text[] mText;
	public Button[] mBtn;
	private bool inited;

	List<string> languageList;

	public void Init (List<NoticeData> noticeDatas)
	{
		if (!inited) 
		{
			inited = true;
			languageList = new List<string> ();
			for (int i = 0; i < mText.Length; i++) 
			{
				mText [i].color = ColorDefine.colorWhiteText;
			}
			mBtn[0].onClick.AddListener(()=>{closeCB(0);});
		}
		// The text is reset before building, so an empty list leaves the view blank.
		mText [0].text = "";
		for (int i = 0; i < noticeDatas.Count; i++) 
		{
			mText [0].text += noticeDatas[i].title + "\n";
			mText [0].text += noticeDatas[i].text + "\n";
			mText [0].text += "\n";
		}
	}
}
