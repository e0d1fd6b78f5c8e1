/*
 * Read-only payload for UI events: sender, event type, mouse state and an optional Lua handler
 * that defaults to null; the button and frame commands pass it on to Lua.
 */
using UnityEngine;
using LuaInterface;

public class UICallbackArgs
{
    public UICallbackArgs(GameObject _sender, UIEventType _eventType, UIMouseState _mouseState, LuaFunction handler = null)
    {
        this.sender = _sender;
        this.eventType = _eventType;
        this.mouseState = _mouseState;
        this.handler = handler;
    }

    public GameObject sender { get; private set; }

    public UIEventType eventType { get; private set; }

    public UIMouseState mouseState { get; private set; }

    public LuaFunction handler { get; private set; }
}
