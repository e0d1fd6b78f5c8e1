using UnityEngine;

/// <summary>
/// 弹出列表控件，Command_PopupList把它的gameObject交给lua
/// </summary>
public class UIPopupList : MonoBehaviour
{
}
