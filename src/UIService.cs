/*
 * Loads UI prefabs through ResMgr, instantiates and parents them, and recolors a sprite or a text
 * found by child path under a node.
 */
using UnityEngine;

public class UIService
{
    public void LoadDepends(string prefabName)
    {
        string resourceRoot = "file:///" + UnityEngine.Application.dataPath + "/Resources/AssetBundle/UI/" + prefabName + ".unity3d";

        ResMgr.Instance().LoadDepend(resourceRoot, true, true);
    }

    public GameObject Generate(string prefabName)
    {
		GameObject prefab = ResMgr.Instance().Load("Prefab/UI/" + prefabName, typeof(GameObject), "Projectile") as GameObject;

		if (prefab == null)
		{
			// A missing prefab throws NMException naming it instead of returning null.
			throw new NMException("Can't find UI prefab which named[" + prefabName + "]...");
		}
		
        GameObject root = UnityEngine.GameObject.Instantiate(prefab) as GameObject;

        return root;
    }

    public GameObject Attach(string prefabName, GameObject parent)
    {
        GameObject prefab = Generate(prefabName);

        // Setting transform.parent keeps the world transform, then the world position is set to
        // the origin; only the root object takes the parent's layer, not its children.
        prefab.transform.parent = parent.transform;
        prefab.transform.position = new Vector3(0, 0, 0);
        prefab.layer = parent.layer;

        return prefab;
    }

    public GameObject Attach(GameObject prefab, GameObject parent)
    {
        // Moves the given object itself; nothing is instantiated.
        prefab.transform.parent = parent.transform;
        prefab.transform.position = new Vector3(0, 0, 0);
        prefab.layer = parent.layer;

        return prefab;
    }

    public void ChangeUISpFrameColor(GameObject node, UISpritePath spFrameName, Color color)
    {
        // Throws when no child matches the path or the child has no UIGraphic.
        UIGraphic graphic = node.transform.FindChild(spFrameName.pathStr).GetComponent<UIGraphic>();
        graphic.color = color;
    }

    public void SetUITextColor(GameObject node, string testUrl, Color color)
    {
        UnityEngine.UI.Text text = node.transform.FindChild(testUrl).GetComponent<UnityEngine.UI.Text>();
        text.color = color;
    }
}
