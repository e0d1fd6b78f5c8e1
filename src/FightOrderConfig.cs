/*
 * Per-position fight order, holding five separate round fields plus a dictionary keyed by round.
 * Nothing in this class keeps the two in step.
 */
using System.Collections.Generic;

public class FightOrderConfig
{
    /// <summary>
    /// key:英雄在自己阵营的战场号
    /// </summary>
    public int position;
    public int round1;
    public int round2;
    public int round3;
    public int round4;
    public int round5;

    /// <summary>
    /// key：回合
    /// </summary>
    public Dictionary<int, int> round;
}
