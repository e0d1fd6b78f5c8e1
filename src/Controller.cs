/*
 * Game controller: on Start it stores itself in the static Instance and fetches its three manager
 * components, which RequireComponent keeps on the same object. It then calls Init on each manager.
 * Every frame and every fixed step, it passes the delta on to the managers GameSpeed times. Sound
 * gets frame updates only. Instance stays null until Start has run.
 */
using UnityEngine;

/// <summary>
/// 游戏控制单例
/// </summary>
[RequireComponent(typeof(Manager_Character))]
[RequireComponent(typeof(Manager_Sound))]
[RequireComponent(typeof(Manager_UI))]
public class Controller : MonoBehaviour 
{
    public static Controller Instance;

    [HideInInspector]
    public Manager_Character character;
    [HideInInspector]
    public Manager_Sound sound;
    [HideInInspector]
    public Manager_UI ui;

    void Start () 
    {
        //初始化变量
        Instance = this;
        //初始化子模块
        ui = GetComponent<Manager_UI>();
        character = GetComponent<Manager_Character>();
        sound = GetComponent<Manager_Sound>();
        // Init must come after the GetComponent calls, because it calls methods through these
        // fields.
        Init();
    }
    private void Update()
    {
        //帧更新
        for (int i = 0; i < Main.Instance.GameSpeed; i++)
        {
            OnFrameUpdate(Time.deltaTime);
        }
    }

    private void FixedUpdate()
    {
        //逻辑更新
        for (int i = 0; i < Main.Instance.GameSpeed; i++)
        {
            OnTimeUpdate(Time.fixedDeltaTime);
        }
    }

    public void Init()
    {
        character.Init();
        sound.Init();
        ui.Init();
    }
    public void OnFrameUpdate(float deltaTime)
    {
        character.OnFrameUpdate(deltaTime);
        sound.OnFrameUpdate(deltaTime);
        ui.OnFrameUpdate(deltaTime);
    }
    public void OnTimeUpdate(float deltaTime)
    {
        character.OnTimeUpdate(deltaTime);
        ui.OnTimeUpdate(deltaTime);
    }
}
