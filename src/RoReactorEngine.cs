/*
 * Hands out one shared engine instance, created on first request, whose TerminateGameLogic ends
 * the game through Unity's Application.Quit.
 */
using UnityEngine;

/// <summary>
/// 游戏逻辑的引擎入口，Command_Quit经此结束游戏
/// </summary>
public class RoReactorEngine
{
    public static RoReactorEngine Instance()
    {
        if (instance == null)
        {
            instance = new RoReactorEngine();
        }
        return instance;
    }

    public void TerminateGameLogic()
    {
        Application.Quit();
    }

    private static RoReactorEngine instance;
}
