/*
 * Displays a fixed localized help text under a title, with one button that closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Instruction : Panel {
    public Image m_TitleImg;

    public Button[] m_Btn;

    public Text[] m_Text;
    public Image[] m_Image;

    public override void InitPanel() {
        base.InitPanel();

        if (!inited) {
            inited = true;
            // Wired only on the first opening, so reopening adds no second listener.
            m_Btn[0].onClick.AddListener(() => { RemovePanel(); });
        }
        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_YouXiShuoMing", m_TitleImg);
        m_Text[0].color = ColorDefine.colorBlackText;
        m_Text[0].text = Game.Language.ConvertText("YouXiShuoMing");
        // Sets a fixed width of 785 and the text's preferred height, so the box grows to fit the
        // whole localized text.
        m_Text[0].GetComponent<RectTransform>().sizeDelta = new Vector2(785, m_Text[0].preferredHeight);
    }
    public override void ShowPanel() {
        base.ShowPanel();
    }
    public override void RemovePanel() {
        base.RemovePanel();
    }
    public override void HidePanel() {
        base.HidePanel();
    }
}
