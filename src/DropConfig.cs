/*
 * Groups drop entries under one drop ID. The constructor starts dropList empty, not null.
 */
using System.Collections.Generic;

public class DropConfig
{
    public int dropID;
    public List<DropDetailConfig> dropList;

    public DropConfig(int ID)
    {
        dropID = ID;
        dropList = new List<DropDetailConfig>();
    }
}
