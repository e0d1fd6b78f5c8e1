/*
 * Holds one NetworkManager and one CommandManager, both created in the constructor.
 */
using UnityEngine;

public class MessageManager
{
    public MessageManager()
    {
        network = new NetworkManager();
        command = new CommandManager();
    }

    public NetworkManager network;
    public CommandManager command;
}
