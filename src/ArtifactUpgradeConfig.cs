using System.Collections.Generic;

/// <summary>
/// 炼金炉升级配置
/// </summary>
public class ArtifactUpgradeConfig
{
    public int propID;
    public int level;
    /// <summary>
    /// key：道具ID
    /// </summary>
    public Dictionary<int, int> upgradeCost;
    /// <summary>
    /// key：道具ID
    /// </summary>
    public Dictionary<int, int> resetReward;

    /// <summary>
    /// key：属性ID
    /// </summary>
    public Dictionary<int, int> attribute;
}
