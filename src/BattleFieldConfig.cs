/*
 * Plain battlefield record with an ID, a campIn list of ints, a name and a sprite path.
 */
using System.Collections.Generic;


public class BattleFieldConfig
{
    public int ID;
    public List<int> campIn;
    public string name;
    public string sprite;
}
