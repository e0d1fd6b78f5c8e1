using UnityEngine;

/// <summary>
/// A named UI element with a colour; BillingDialog keys dialogs' elements by their names.
/// </summary>
public class UIGraphic : MonoBehaviour
{
    public Color color;
}
