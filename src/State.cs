/*
 * Holds the network state, game state and game mode together.
 */
using UnityEngine;
public class State 
{
    public ConnectState network;
    public GameState gameState;
    public GameMode gameMode { get; set; }
}
