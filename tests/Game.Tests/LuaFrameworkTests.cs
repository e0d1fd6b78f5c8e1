/*
 * The tests run the message queue of GameDemoAgent, the Button and LuaOne commands that reach
 * Lua/Main, and the two callback registries JSCS and Manager_Callback. A dispatched message is
 * handled only on a later OnFixedUpdate, one message per step in dispatch order, and one whose id
 * has no command uses up a step without reaching any. Commands registered here call ResetCommand
 * at the end so the shared queue does not keep them for later tests. The Lua test reads back the
 * table last from the main table that XLuaAgent holds in a private field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaFrameworkTests
{
    private class RecordingCommand : CommandBase
    {
        /// <summary>
        /// Records the userdata of every message it executes, in order; FixedUpdate does nothing.
        /// </summary>
        public List<object> seen = new List<object>();

        public override void Execute(IMessage message, object userdata = null)
        {
            seen.Add(userdata);
        }

        public override void FixedUpdate()
        {
        }
    }

    // The main table that XLuaAgent.Init read from Lua/Main.
    private static LuaTable LuaMain()
    {
        // Reads the private field named main by reflection, so renaming that field breaks the Lua
        // test.
        return (LuaTable)typeof(XLuaAgent).GetField("main", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(XLuaAgent.Instance());
    }

    [Fact]
    public void QueueRunsOneMessageAStepAndDropsUnregisteredIds()
    {
        CommandManager queue = GameDemoAgent.Instance().message;
        RecordingCommand command = new RecordingCommand { messageId = 9001 };
        command.Register();

        queue.DispatchMessage(new NetMessage(9002, "nobody", 0));
        queue.DispatchMessage(new NetMessage(9001, "first", 0));
        queue.DispatchMessage(new NetMessage(9001, "second", 0));
        // Trace: the first step takes the 9002 message and drops it, so nothing is seen; the next
        // two steps deliver first and then second.
        queue.OnFixedUpdate();
        Assert.Empty(command.seen);
        queue.OnFixedUpdate();
        Assert.Equal(new object[] { "first" }, command.seen);
        queue.OnFixedUpdate();
        Assert.Equal(new object[] { "first", "second" }, command.seen);

        // Unregisters the command so later tests on the same queue do not reach it.
        command.ResetCommand();
    }

    [Fact]
    public void ButtonAndLuaOneCommandsReachTheirFunctionsInMain()
    {
        CommandManager queue = GameDemoAgent.Instance().message;
        Command_Button button = new Command_Button { messageId = 9101 };
        Command_LuaOne luaOne = new Command_LuaOne { messageId = 9102 };
        button.Register();
        luaOne.Register();
        // The click wraps a new GameObject named OK; the LuaOne parameter carries a path and one
        // string argument.
        UICallbackArgs click = new UICallbackArgs(new GameObject("OK"), default(UIEventType), default(UIMouseState));
        LuaOnePara para = new LuaOnePara { type = xLuaCustomExport.LuaOneAPI_Type.EventManager_exe_event, paraCount = 1, luaPath = "Event/Open", strPara = new List<string> { "7" } };

        queue.DispatchMessage(new NetMessage(9101, click, 0));
        queue.DispatchMessage(new NetMessage(9102, para, 0));
        // Two steps, one for each queued message.
        queue.OnFixedUpdate();
        queue.OnFixedUpdate();

        LuaTable last = LuaMain().Get<LuaTable>("last");
        // Same, not Equal: the Lua side is expected to keep the very click object and argument
        // list passed in, and the stub's Get returns a value that is already of the asked type as
        // is.
        Assert.Same(click, last.Get<UICallbackArgs>("LuaClickButton"));
        Assert.Equal("Event/Open", last.Get<LuaTable>("LuaOne").Get<string>("luaPath"));
        Assert.Same(para.strPara, last.Get<LuaTable>("LuaOne").Get<List<string>>("args"));

        button.ResetCommand();
        luaOne.ResetCommand();
    }

    [Fact]
    public void JSCSRunsTheLatestCallbackLogsUnknownNamesAndClears()
    {
        List<string> ran = new List<string>();
        JSCS.RegisterCallback("open", () => ran.Add("old"));
        // A second registration under the same name replaces the first, so only the new one runs.
        JSCS.RegisterCallback("open", () => ran.Add("new"));
        JSCS.ExcuteCallback("open");
        Assert.Equal(new[] { "new" }, ran);

        JSCS.Clear();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured to check the message for the missing name, and restored in
        // finally even if the call throws.
        Console.SetOut(log);
        try
        {
            JSCS.ExcuteCallback("open");
        }
        finally
        {
            Console.SetOut(console);
        }
        // After Clear nothing runs, and the call logs rather than throws.
        Assert.Equal(new[] { "new" }, ran);
        Assert.Contains("没有open这样的回调", log.ToString());
    }

    [Fact]
    public void GameCallbackRegistersExecutesRemovesAndClearsEachKind()
    {
        Manager_Callback callbacks = Game.Callback;
        string name = "LuaFrameworkTests";
        List<object> got = new List<object>();
        Callback plain = () => got.Add("plain");
        CallbackWithInt withInt = i => got.Add(i);
        CallbackWithObject withObject = o => got.Add(o);
        CallbackWithArray withArray = a => got.Add(a);
        ArrayList array = new ArrayList { 1 };
        // Runs each of the four overloads once; each result tells whether a listener of that kind
        // ran.
        Func<bool[]> runAll = () => new[]
        {
            callbacks.ExcuteCallback(name),
            callbacks.ExcuteCallback(name, 5),
            callbacks.ExcuteCallback(name, (object)"obj"),
            callbacks.ExcuteCallback(name, array),
        };

        Assert.True(callbacks.RegisterCallbackListener(name, plain));
        // Registering the same delegate twice is refused with false.
        Assert.False(callbacks.RegisterCallbackListener(name, plain));
        callbacks.RegisterCallbackListener(name, withInt);
        callbacks.RegisterCallbackWithObjectListener(name, withObject);
        callbacks.RegisterCallbackListener(name, withArray);
        Assert.Equal(new[] { true, true, true, true }, runAll());
        // Each overload reaches only its own kind, so the values arrive in call order.
        Assert.Equal(new object[] { "plain", 5, "obj", array }, got);

        Assert.True(callbacks.RemoveCallbackListener(name, plain));
        Assert.True(callbacks.RemoveCallbackListener(name, withInt));
        Assert.True(callbacks.RemoveCallbackWithObjectListener(name, withObject));
        Assert.True(callbacks.RemoveCallbackListener(name, withArray));
        got.Clear();
        // With every listener removed, none runs.
        runAll();
        Assert.Empty(got);

        // ClearCallback drops the name from every table, so nothing under it runs any more.
        callbacks.ClearCallback(name);
        // Once the name is cleared, every overload reports false.
        Assert.Equal(new[] { false, false, false, false }, runAll());
    }
}
