/*
 * Read-only slider event payload, the sender object and its value, which Command_SliderChange
 * passes on to Lua.
 */
using UnityEngine;

public class SliderParam
{
    public SliderParam(GameObject _sender, float _value)
    {
        this.sender = _sender;
        this.value = _value;
    }

    public GameObject sender { get; private set; }

    public float value { get; private set; }
}
