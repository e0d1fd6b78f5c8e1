/*
 * Holds one prop's state and orders prop lists. Owned props come first, by ascending ID; unowned
 * ones follow, ranked by how far their unlock cost has been gathered. The ID comparisons return -1
 * or 1 and never 0, even for equal IDs.
 */
using System;
using UnityEngine;

[Serializable]
public class PropInfo : IComparable
{
      public int ID;
      public int amount;
      public int level;
      public int propType;
      public bool maxLevel;
      public PropData unlockCost;
      public PropConfig config;
      public bool own = true;

      public int CompareTo(object obj)
      {
            PropInfo p = obj as PropInfo;
            // Ownership is compared first; only props with the same own value go on to the ID or
            // unlock checks.
            if (own == p.own)
            {
                  if (own)
                  {
                        if (ID < p.ID)
                              return -1;

                        return 1;
                  }
                  else
                  {
                        // True when the gathered amount covers the unlock cost; a null unlockCost
                        // counts as false. For example lastNumber 5 against propAmount 5 gives
                        // true.
                        bool a = unlockCost == null ? false : unlockCost.lastNumber >= unlockCost.propAmount;
                        bool b = p.unlockCost == null ? false : p.unlockCost.lastNumber >= p.unlockCost.propAmount;
                        if (a == b)
                        {
                              if (a == true)
                              {
                                    if (ID < p.ID)
                                          return -1;

                                    return 1;
                              }
                              else
                              {
                                    // Among props that cannot unlock yet, any gathered progress
                                    // (lastNumber above 0) ranks ahead of none, before IDs decide.
                                    bool aa = unlockCost == null ? false : unlockCost.lastNumber > 0;
                                    bool bb = p.unlockCost == null ? false : p.unlockCost.lastNumber > 0;
                                    if (aa == bb)
                                    {
                                          if (ID < p.ID)
                                                return -1;

                                          return 1;
                                    }
                                    else
                                    {
                                          if (aa == true)
                                                return -1;

                                          return 1;
                                    }
                              }
                        }
                        else
                        {
                              // Unlockable props come ahead of ones that are not yet unlockable.
                              if (a == true)
                                    return -1;

                              return 1;
                        }
                  }
            }
            else
            {
                  if (own)
                        return -1;

                  return 1;
            }
      }
}
