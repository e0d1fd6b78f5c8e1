using UnityEngine;

// 数据管理器
public class DataManager
{
    #region Public Functions
    /// <summary>
    /// Get an instance of DataManager,if the instance is null that will create an new one
    /// </summary>
    /// <returns></returns>
    public static DataManager Instance()
    {
        // Created on the first Instance() call, and the same object is returned afterwards. It
        // holds no data yet.
        if (instance == null)
        {
            instance = new DataManager();
        }
        return instance;
    }
    #endregion Public Functions

    #region Pubilc Variables
    #endregion Pubilc Variables

    #region Private Variables
    private static DataManager instance;
    #endregion Private Variables
}
