using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does Unity's part at the start: builds what the first scene ("Login") holds and that Main's own
/// code reaches, then runs the player loop. Scenes and prefabs are engine assets and are not written.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// The Main object with Main, ServerMain, Client and Manager_SDK wired into Main's fields, and the
    /// child at index 2 with the AudioSource that Manager_Sound looks up. Main.Awake runs when the
    /// object becomes active, after its fields are set, as in Unity; configure sets Main's fields
    /// before that, as the inspector does.
    /// </summary>
    public static Main Start(Action<Main> configure = null)
    {
        PlayerLoop.Reset("Login");
        GameObject go = new GameObject("Main");
        go.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            new GameObject("Child" + i).transform.SetParent(go.transform);
        }
        go.transform.GetChild(2).gameObject.AddComponent<AudioSource>();
        Main main = go.AddComponent<Main>();
        main.serverMain = go.AddComponent<ServerMain>();
        main.client = go.AddComponent<Client>();
        main.SDK = go.AddComponent<Manager_SDK>();
        configure?.Invoke(main);
        go.SetActive(true);
        return main;
    }

    public static void Main(string[] args)
    {
        Start();
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; PlayerLoop.Quit(); };
        while (!PlayerLoop.HasQuit)
        {
            PlayerLoop.Step();
            Thread.Sleep((int)(PlayerLoop.DeltaTime * 1000));
        }
    }
}
