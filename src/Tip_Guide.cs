/*
 * Runs a tutorial overlay through a list of configured guide steps. Init loads the steps for a
 * guide ID and starts at step 0. NextStep places an icon and a message box; when the step names a
 * target it frames that target with four panels sized around it, and otherwise it dims the whole
 * screen. ButtonClicked fires the step's action, then either advances at once or waits for
 * NetworkResponse to receive the step's responseID. Moving past the last step recycles the
 * overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tip_Guide : Tip_Base
{
    public Button mBtn;

    public Image[] mImage;
    public Image[] mIcon;

    public Text mText;

    public RectTransform[] mRect;
    
    public int guideStep;

    public List<GuideStep> guideSteps;

    public enum Direction
    {
        top,
        bot,
        left,
        right
    }

    bool inited;

    public float scale;
    /// <summary>
    /// Initial local scales of each mImage, captured once so that every step scales from them
    /// instead of compounding.
    /// </summary>
    public List<Vector3> startScales;

    public override void Recycle()
    {
        Manager_Character.Instance.RecycleUIItem(gameObject);
    }

    public void Init(int guideID)
    {
        if(!inited)
        {
            inited = true;

            mBtn.onClick.RemoveAllListeners();
            mBtn.onClick.AddListener(delegate
            {
                ButtonClicked();
            });

            transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            startScales = new List<Vector3>();

            for(int i = 0; i < mImage.Length; i++)
            {
                startScales.Add(mImage[i].transform.localScale);
            }
        }

        guideSteps = Game.Data.GetGuideConfig(guideID);
        guideStep = 0;

        NextStep();
    }
    
    public void NextStep()
    {
        // Steps advance one at a time, so a value equal to Count means every step has been shown.
        if(guideStep == guideSteps.Count)
        {
            Recycle();
            return;
        }

        // Reparents onto the current panel at each step so the overlay follows whichever panel is
        // open.
        transform.SetParent(Controller.Instance.ui.CurrentPanel().transform);
        
        // Subtracting half the screen size maps a config point at the screen centre to (0, 0).
        // Example: on a 1080x1920 screen, (540, 960) becomes (0, 0).
        mIcon[0].transform.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(
                guideSteps[guideStep].iconPosition.x - Controller.Instance.ui.screenSize.x / 2,
                guideSteps[guideStep].iconPosition.y - Controller.Instance.ui.screenSize.y / 2);

        mText.text = Game.Language.ConvertText(guideSteps[guideStep].message);
        // Width is fixed at 420; height follows the text plus 20 units of padding, with a floor of
        // 90.
        mIcon[1].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(420, Mathf.Max(mText.preferredHeight + 20, 90));

        if (!string.IsNullOrEmpty(guideSteps[guideStep].targtePath))
        {
            Debug.Log(guideStep + "  " + guideSteps[guideStep].targtePath);

            Image target = Controller.Instance.ui.UILayerRoot.Find(guideSteps[guideStep].targtePath).GetComponent<Image>();
            Vector2 position = transform.InverseTransformPoint(target.transform.position);

            for (int i = 0; i < mImage.Length; i++)
            {
                mImage[i].gameObject.SetActive(true);
            }

            mIcon[3].color = new Color(0, 0, 0, 1 / 255f);

            mRect[4].anchoredPosition = position;
            // The highlight is twice the target's preferred size, and scale is 1.2 times its
            // larger side divided by 50. Example: a 100x40 target gives a distance of 120 and a
            // scale of 2.4.
            mRect[4].sizeDelta = new Vector2(target.preferredWidth * 2, target.preferredHeight * 2);
            float distance = Mathf.Max(target.preferredWidth, target.preferredHeight) * 1.2f;
            scale = distance / 50;

            for (int i = 0; i < mImage.Length; i++)
            {
                mImage[i].transform.localScale = startScales[i] * scale;
            }


            // squarePoint measures the target from the bottom-left corner; mRect 0 to 3 get the
            // sizes of the screen areas on each side of that point, divided by scale.
            Vector2 squarePoint = new Vector2();
            squarePoint.x = Controller.Instance.ui.screenSize.x / 2 + position.x;
            squarePoint.y = Controller.Instance.ui.screenSize.y / 2 + position.y;

            mRect[0].sizeDelta = new Vector2(squarePoint.x, Controller.Instance.ui.screenSize.y - squarePoint.y) / scale;
            mRect[2].sizeDelta = new Vector2(squarePoint.x, squarePoint.y) / scale;
            mRect[1].sizeDelta = new Vector2(Controller.Instance.ui.screenSize.x - squarePoint.x, Controller.Instance.ui.screenSize.y - squarePoint.y) / scale;
            mRect[3].sizeDelta = new Vector2(Controller.Instance.ui.screenSize.x - squarePoint.x, squarePoint.y) / scale;

            mIcon[2].gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < mImage.Length; i++)
            {
                mImage[i].gameObject.SetActive(false);
            }

            mIcon[3].color = new Color(0, 0, 0, 100 / 255f);

            mRect[4].anchoredPosition = Vector2.zero;
            mRect[4].sizeDelta = new Vector2(Controller.Instance.ui.screenSize.x, Controller.Instance.ui.screenSize.y);
            mIcon[2].gameObject.SetActive(false);
        }
    }

    public void ButtonClicked()
    {
        var eventID = guideSteps[guideStep].eventID;
        // eventID 1, 2 and 3 trigger actions on the main or hero panel; any other value triggers
        // nothing.
        switch (eventID)
        {
            case 1:
                Panel_Main.Instance.ButtonClicked(25);
                break;
            case 2:
                var heroPanel = Controller.Instance.ui.FindPanel(PanelID.Panel_Hero);
                if (heroPanel != null)
                {
                    (heroPanel as Panel_Hero).HeroOperaterClicked(new ArrayList() { 0, 1 });
                }
                break;
            case 3:
                var hero = Controller.Instance.ui.FindPanel(PanelID.Panel_Hero);
                if (hero != null)
                {
                    (hero as Panel_Hero).OperationClicked(10);
                }
                break;
            default:
                break;
        }

        // A responseID of 0 means the click completes the step; otherwise advancing waits until
        // MainLogic reports the matching response.
        if (guideSteps[guideStep].responseID == 0)
        {
            guideStep++;
            NextStep();
        }
        else
        {
            MainLogic.Instance.uiResponseCB = NetworkResponse;
        }
    }


    public void NetworkResponse(int subID)
    {
        // Other responses are ignored and the callback stays registered; it is cleared only once
        // the awaited response arrives.
        if (subID == guideSteps[guideStep].responseID)
        {
            guideStep++;
            NextStep();
            MainLogic.Instance.uiResponseCB = null;
        }
    }
}

[System.Serializable]
public class GuideStep
{
    public int guideID;
    public int stepID;
    public string targtePath;
    public Vector2 iconPosition;
    public int arrowDirection;
    public string message;
    public int eventID;
    public int responseID;
}
