/*
 * KungFu entries sort by ascending level, then ascending ID; against anything that is not a
 * KungFu, CompareTo returns 1.
 */
using UnityEngine;
using System;

public class KungFu : IComparable
{
      public int ID;
      public int level;
      public GrowGroup grow;

      public int CompareTo(object obj)
      {
            int result = 1;
            if (obj is KungFu)
            {
                  result = this.level.CompareTo(((KungFu)obj).level);
                  if (result == 0)
                  {
                        result = this.ID.CompareTo(((KungFu)obj).ID);
                  }
            }
            return result;
      }
}
