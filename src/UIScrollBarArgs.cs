/*
 * Read-only scroll-bar event payload of an id, a sender object and a value; Command_ScrollBar
 * passes it unchanged to Lua.
 */
using UnityEngine;


public class UIScrollBarArgs
{
    public UIScrollBarArgs(int _id, GameObject _sender, float _value)
    {
        this.id = _id;
        this.sender = _sender;
        this.value = _value;
    }

    public int id { get; private set; }

    public GameObject sender { get; private set; }

    public float value { get; private set; }
}
