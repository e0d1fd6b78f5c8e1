/// <summary>
/// Area layer codes: All is -1, the others run 1 to 7, and none is 0.
/// </summary>
public enum AreaLayers
{
    All=-1,
    Default=1,
    NotWalkable=2,
    Jump=3,
    Door=4,
    Wall=5,
    Player=6,
    Monster=7,
}
