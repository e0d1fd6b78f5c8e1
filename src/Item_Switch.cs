/*
 * Two-state toggle row for a bool. Clicking removes the listener, and 0.2 seconds later TweenEnd
 * rebinds it, flips the value, reports the index and redraws, which blocks repeat clicks during
 * that delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Switch : Item_General
{
    public Text[] mText;
    public Button mBtn;
    public RectTransform[] mRect;

    public bool myData;

    public override void Init(object obj)
    {
        myData = (bool)obj;
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            TweenStart();
        });
        // true casts to ItemState value 2 and false to value 1.
        SetState((ItemState)(myData ? 2 : 1));
    }

    /// <summary>
    /// States other than Normal and HighLight only update the state field.
    /// </summary>
    public override void SetState(ItemState state)
    {
        this.state = state;
        if (state == ItemState.Normal)
        {
            mRect[0].anchoredPosition = new Vector2(-25, 0);
            mRect[1].anchoredPosition = new Vector2(25, 0);
            mText[0].text = Game.Language.ConvertText("Kai");
        }
        if (state == ItemState.HighLight)
        {
            mRect[0].anchoredPosition = new Vector2(25, 0);
            mRect[1].anchoredPosition = new Vector2(-25, 0);
            mText[0].text = Game.Language.ConvertText("Guan");
        }
    }

    public void TweenStart()
    {     
        mBtn.onClick.RemoveAllListeners();
        // Invoke finds TweenEnd by its string name, so renaming the method breaks the toggle
        // without a compile error.
        Invoke("TweenEnd", 0.2f);
    }

    public void TweenEnd()
    {
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            TweenStart();
        });
        myData = !myData;
        // The callback runs before SetState, so the handler sees the flipped myData before the
        // visuals change.
        if (itemIntCB != null)
            itemIntCB(index);
        SetState((ItemState)(myData ? 2 : 1));
    }
}
