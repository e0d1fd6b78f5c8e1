/// <summary>
/// Static holder for the shared managers, state and settings. Init must run first: it creates the
/// resource and data managers, loads the settings, then starts the language, using Main's language
/// when Setting.language is 1 and the stored value otherwise.
/// </summary>
public class Game 
{
    public static Manager_Resource Resource;
    public static Manager_Data Data;
    public static Manager_Callback Callback = new Manager_Callback();
    public static Manager_Language Language = new Manager_Language();
    public static State State = new State();
    public static GameSetting Setting = new GameSetting();
    public static ChannelType channelType = ChannelType.Test;

    public static bool Inited = false;

    public static void Init()
    {
        Resource = new Manager_Resource();
        Data = new Manager_Data();
        Data.Init();
        Data.LoadGameSetting();
        Language.InitLanguage((LanguageType)(Setting.language == 1 ? (int)Main.Instance.language : Setting.language));
    }
}
