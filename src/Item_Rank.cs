/*
 * Fills one leaderboard row with its rank, a name and a number, with all texts colored white on
 * the first Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Rank : Item_General
{

    public Text[] mText;
    RankData myData;
    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;
            for (int i = 0; i < mText.Length; i++)
            {
                mText[i].color = ColorDefine.colorWhiteText;
            }
        }

        myData = obj as RankData;

        mText[0].text = myData.rank.ToString();
        // Type 8 rows are camps: the ID is parsed as an integer and turned into its CampType name
        // before localization. A non-numeric ID makes int.Parse throw.
        if (myData.type == 8)
        {
            mText[1].text = Game.Language.ConvertText(System.Enum.GetName(typeof(CampType), int.Parse(myData.ID)));
        }
        else {
            mText[1].text = myData.name;
        }
        mText[2].text = myData.number.ToString();
    }
}
