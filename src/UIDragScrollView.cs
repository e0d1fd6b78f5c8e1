using UnityEngine;

/// <summary>
/// 拖动滚动视图控件，Command_CenterOn和Command_ScrollView把它交给lua
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
}
