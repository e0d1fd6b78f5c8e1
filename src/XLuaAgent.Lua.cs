/*
 * Forwards each command to the Lua function of the same name in the main table. Each method looks
 * that function up by name through main.Get on every call, typed as an Action that matches its own
 * arguments, and invokes it at once. Messages go the other way through onRpcMsg, which wraps the
 * raw bytes as a NetMessage and puts them in the same GameDemoAgent queue that CommandController
 * fills.
 */
using UnityEngine;
using System;

using LuaInterface;

/// <summary>
/// XLuaAgent的另一半：命令调用的lua入口，各自调用lua main表中的同名函数
/// </summary>
public partial class XLuaAgent
{
    #region Public Functions
    public void LuaAngleCenter(UICenterAngleParam args)
    {
        main.Get<Action<UICenterAngleParam>>("LuaAngleCenter")(args);
    }

    public void LuaAssetsApply(string args)
    {
        main.Get<Action<string>>("LuaAssetsApply")(args);
    }

    public void LuaAssetsRestore(AssetsRestore args)
    {
        main.Get<Action<AssetsRestore>>("LuaAssetsRestore")(args);
    }

    /// <summary>
    /// LuaClickButton and LuaClickFrame take the same UICallbackArgs but reach different Lua
    /// functions; only the name passed to Get separates them.
    /// </summary>
    public void LuaClickButton(UICallbackArgs args)
    {
        main.Get<Action<UICallbackArgs>>("LuaClickButton")(args);
    }

    /// <summary>
    /// LuaCenterOn and LuaScrollView both take a UIDragScrollView and differ only in the Lua
    /// function name they look up.
    /// </summary>
    public void LuaCenterOn(UIDragScrollView args)
    {
        main.Get<Action<UIDragScrollView>>("LuaCenterOn")(args);
    }

    public void LuaConfirmMenuSelected(ConfirmMenuSelectedInfo args)
    {
        main.Get<Action<ConfirmMenuSelectedInfo>>("LuaConfirmMenuSelected")(args);
    }

    public void LuaDialog(MessageBoxRet args)
    {
        main.Get<Action<MessageBoxRet>>("LuaDialog")(args);
    }

    public void LuaDragView(UIDragView args)
    {
        main.Get<Action<UIDragView>>("LuaDragView")(args);
    }

    public void LuaDynamicGridChange(DynamicGridParam args)
    {
        main.Get<Action<DynamicGridParam>>("LuaDynamicGridChange")(args);
    }

    /// <summary>
    /// Takes a plain int rather than a parameter object; the delegate type asked of Get is
    /// Action&lt;int&gt; to match.
    /// </summary>
    public void LuaDynamicList(int args)
    {
        main.Get<Action<int>>("LuaDynamicList")(args);
    }

    public void LuaDynamicListItem(UIDynamicListItemArgs args)
    {
        main.Get<Action<UIDynamicListItemArgs>>("LuaDynamicListItem")(args);
    }

    public void LuaEnteredNewGrid(EnteredNewGridInfo args)
    {
        main.Get<Action<EnteredNewGridInfo>>("LuaEnteredNewGrid")(args);
    }

    public void LuaClickFrame(UICallbackArgs args)
    {
        main.Get<Action<UICallbackArgs>>("LuaClickFrame")(args);
    }

    public void LuaGridItem(GridItemInfo args)
    {
        main.Get<Action<GridItemInfo>>("LuaGridItem")(args);
    }

    /// <summary>
    /// LuaImagePlay, LuaSliderPlay and LuaUIPlay each pass one string straight to their Lua
    /// function.
    /// </summary>
    public void LuaImagePlay(string args)
    {
        main.Get<Action<string>>("LuaImagePlay")(args);
    }

    public void LuaInputChange(UIInputArgs args)
    {
        main.Get<Action<UIInputArgs>>("LuaInputChange")(args);
    }

    /// <summary>
    /// Takes the mask type as a plain int, so the Lua function receives a number and no MaskPara
    /// object.
    /// </summary>
    public void LuaMask(int args)
    {
        main.Get<Action<int>>("LuaMask")(args);
    }

    /// <summary>
    /// Passes the GameObject itself, and not a UIPopupList component, to Lua.
    /// </summary>
    public void LuaPopupList(GameObject args)
    {
        main.Get<Action<GameObject>>("LuaPopupList")(args);
    }

    public void LuaScrollBar(UIScrollBarArgs args)
    {
        main.Get<Action<UIScrollBarArgs>>("LuaScrollBar")(args);
    }

    public void LuaScrollView(UIDragScrollView args)
    {
        main.Get<Action<UIDragScrollView>>("LuaScrollView")(args);
    }

    public void LuaScrollViewItem(ScrollViewItemInfo args)
    {
        main.Get<Action<ScrollViewItemInfo>>("LuaScrollViewItem")(args);
    }

    public void LuaSliderChange(SliderParam args)
    {
        main.Get<Action<SliderParam>>("LuaSliderChange")(args);
    }

    public void LuaSliderPlay(string args)
    {
        main.Get<Action<string>>("LuaSliderPlay")(args);
    }

    public void LuaClickToggle(UIToggleParam args)
    {
        main.Get<Action<UIToggleParam>>("LuaClickToggle")(args);
    }

    public void LuaUIPlay(string args)
    {
        main.Get<Action<string>>("LuaUIPlay")(args);
    }

    public void LuaWrapContent(WrapContentInfo args)
    {
        main.Get<Action<WrapContentInfo>>("LuaWrapContent")(args);
    }

    /// <summary>
    /// Generic over both arguments: the Lua function is fetched as Action&lt;T1, T2&gt;, so the
    /// type arguments the caller infers decide which delegate type Get is asked for.
    /// </summary>
    public void LuaOne<T1, T2>(T1 luaPath, T2 args)
    {
        main.Get<Action<T1, T2>>("LuaOne")(luaPath, args);
    }

    /// <summary>
    /// Only hands host and port to Lua; this method opens no connection on the C# side.
    /// </summary>
    public void LuaConnectToServer(string host, int port)
    {
        main.Get<Action<string, int>>("LuaConnectToServer")(host, port);
    }

    #endregion Public Functions

    #region Private Functions
    /// <summary>
    /// lua经main.onRpcMsg发来的rpc消息，作为NetMessage加入命令消息队列
    /// </summary>
    private void onRpcMsg(string service, int messageId, string method, byte[] data)
    {
        // Only messageId and the raw bytes reach the queue, with 0 as the third NetMessage
        // argument, as CommandController passes it.
        GameDemoAgent.Instance().message.DispatchMessage(new NetMessage(messageId, data, 0));
    }
    #endregion Private Functions
}
