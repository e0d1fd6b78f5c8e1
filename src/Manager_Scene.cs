/*
 * Holds the active level and forwards frame and time updates to it. Tracks the current, previous
 * and next areas in a linear chain. LoadArea finds an ID's position in areaConfigs and uses that
 * same position to index areas, so the two lists must stay aligned. The first load places the
 * player and closes the doors. Later loads open the door toward the target and queue the area on
 * the far side, which CloseCurrentArea destroys on its next call.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_Scene : MonoBehaviour
{
    public  static string CurrentSceneID = "";

    public static bool LoadSceneInAsset = false;

    public static string LoadingSceneID = null;

    public static Manager_Scene Instance = null;


    public Level currentLevel;

    public List<Area> areas;

    public List<string> areaConfigs;

    Area mPrevioursArea;
    public Area mCurrentArea;
    Area mNextArea;

    /// <summary>
    /// -1 means no area is placed yet; LoadArea treats that as the initial placement.
    /// </summary>
    int mCurrentAreaIndex = -1;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {

    }
    public void OnFrameUpdate(float frameTime)
    {
        if (currentLevel != null)
        {
            currentLevel.OnFrameUpdate();
        }
    }
    public void OnTimeUpdate(float deltaTime)
    {
        if (currentLevel != null)
        {
            currentLevel.OnTimeUpdate(deltaTime);
        }
    }

    /// <summary>
    /// 改变场景
    /// </summary>
    /// <param name="sceneID">场景ID</param>
    public void ChangeScene(string sceneID)
    {
    }

    public void LoadArea(string areaID)
    {
        int i = areaConfigs.IndexOf(areaID);
        // IndexOf returns -1 for an unknown ID, so unknown areas are ignored.
        if (i < 0 || i >= areaConfigs.Count)
        {
            return;
        }

        if (areas.Count > 0)
        {
            if (mCurrentAreaIndex < 0)
            {
                mCurrentAreaIndex = i;
                mCurrentArea = areas[mCurrentAreaIndex];

                if (mCurrentAreaIndex > 0)
                {
                    mPrevioursArea = areas[mCurrentAreaIndex - 1];
                }
                // The bound comes from areaConfigs but the indexing uses areas, so areas needs at
                // least as many entries.
                if (mCurrentAreaIndex < areaConfigs.Count - 1)
                {
                    mNextArea = areas[mCurrentAreaIndex + 1];
                }
                // The first load also flushes any pending destroy list.
                CloseCurrentArea();
                return;
            }

            // Moving forward from 2 to 3 opens area 2's exit door and queues area 1, then the
            // neighbours become 2 and 4. A jump of several steps still opens only the current exit
            // door.
            if (i > mCurrentAreaIndex)
            {
                OpenNextArea();
                if (mPrevioursArea!=null)
                {
                    mDestroyArea.Add(mPrevioursArea);
                }
            }
            else if (i < mCurrentAreaIndex)
            {
                OpenPreviousArea();
                if (mNextArea!=null)
                {
                    mDestroyArea.Add(mNextArea);
                }
            }
            else
            {
                // Loading the current area again changes nothing.
                return;
            }

            mCurrentAreaIndex = i;

            if (mCurrentAreaIndex > 0)
            {
                mPrevioursArea = areas[mCurrentAreaIndex - 1];
            }
            else
            {
                mPrevioursArea = null;
            }
            mCurrentArea = areas[mCurrentAreaIndex];
            if (mCurrentAreaIndex < areaConfigs.Count - 1)
            {
                mNextArea = areas[mCurrentAreaIndex + 1];
            }
            else
            {
                mNextArea = null;
            }
        }
    }
    /// <summary>
    /// Queued areas stay in the areas list; only their GameObjects are destroyed, at the next
    /// CloseCurrentArea.
    /// </summary>
    List<Area> mDestroyArea = new List<Area>();
    public void OpenNextArea()
    {
        mCurrentArea.OpenExitDoor();
    }
    public void OpenPreviousArea()
    {
        mCurrentArea.OpenEntranceDoor();
    }
    public void CloseCurrentArea()
    {
        mCurrentArea.CloseEntranceDoor();
        mCurrentArea.CloseExitDoor();

        if (mDestroyArea.Count>0)
        {
            foreach (Area item in mDestroyArea)
            {
                Destroy(item.gameObject);
            }
        }
        mDestroyArea.Clear();           
             
    }

    public Transform GetBornPoint(int index)
    {
        if (mCurrentArea==null)
        {
            Debug.Log("NULL "+index);
        }
        // Both checks only log, and the indexing below still runs.
        if (mCurrentArea.bornPointList.Count <= index)
        {
            Debug.LogError("出生点："+index);
        }
        return mCurrentArea.bornPointList[index];
    }

    public int GetBornPointCount()
    {
       return mCurrentArea.bornPointList.Count;
    }

 
    public int GetPathPointCount()
    {
      return mCurrentArea.pathPointList.Count;
    }
}
