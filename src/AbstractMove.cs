/*
 * Base for movement steps: the constructor casts its int argument to MoveType and starts a zero
 * timer that completes at 0.1.
 */
using UnityEngine;

public abstract class AbstractMove
{
    public AbstractMove(int _moveType)
    {
        moveType = (MoveType)_moveType;

        nowTime = 0.0f;
        completeTime = 0.1f;
    }

    public abstract void Update();

    public abstract void Finish(bool _cancel);

    public MoveType moveType { get; private set; }

    protected float nowTime;
    protected float completeTime;
}
