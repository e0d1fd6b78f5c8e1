/*
 * Static data for one prop, with ConfigToInfo wrapping it for runtime use.
 */
using System.Collections.Generic;

public class PropConfig
{
    public int ID;
    public string name;
    public string describe;
    public string income;

    public string sprite;

    public int type;
    public int quality;

    public int camp;
    public int position;
    public int maxAmount;

    public Dictionary<int, int> buff;
    public List<int> skill;

    public Dictionary<int, int> sellReward;
    public string shortNotice;
    public Dictionary<int, int> attribute;


    public PropInfo ConfigToInfo()
    {
        // The PropInfo keeps a reference to this same config object, so later changes to the
        // config show through it.
        return new PropInfo { ID = ID, config = this };
    }
}
