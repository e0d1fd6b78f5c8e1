using UnityEngine;

/// <summary>
/// 所有lua脚本save的地方
/// </summary>
public class BRAVATRALuaLoader : ScriptableObject
{
}
