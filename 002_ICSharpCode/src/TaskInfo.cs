using Assets.Scripts.Config;
using Assets.Scripts.Framework;

/// <summary>
/// Holds no members.
/// </summary>
public class TaskInfo
{
}
