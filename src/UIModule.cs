/*
 * Thin front for UI work: every method passes its arguments unchanged to the inherited service and
 * returns its result, so behavior and failures come from the service.
 */
using UnityEngine;

public class UIModule : Module<UIService>
{
    #region Public Functions
    public void LoadDepends(string prefabName)
    {
        service.LoadDepends(prefabName);
    }

    public GameObject Generate(string prefabName)
    {
        return service.Generate(prefabName);
    }

    public GameObject Attach(string prefabName, GameObject parent)
    {
        return service.Attach(prefabName, parent);
    }

    public GameObject Attach(GameObject prefab, GameObject parent)
    {
        return service.Attach(prefab, parent);
    }

    /// <param name="node">该参数表示挂载的根节点</param>
    /// <param name="spFrameName">要改变的图片</param>
    public void ChangeUISpFrameColor(GameObject node, UISpritePath spFrameName, Color color)
    {
        // node is the root searched, and spFrameName supplies the child path through its pathStr.
        service.ChangeUISpFrameColor(node, spFrameName, color);
    }

    public void SetUITextColor(GameObject node, string text, Color color)
    {
        service.SetUITextColor(node, text, color);
    }
    #endregion
}
