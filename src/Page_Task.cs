/*
 * Shows the player's tasks in progress in a list view and keeps that list in step with task
 * events. Init gathers each doing task from the player, refreshes its progress, sorts the tasks
 * and hands them to the list. TaskReward finds a rewarded task by ID and drops it from both the
 * list view and the local copy. NewTask re-checks the player's tasks and rebuilds everything
 * through Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Page_Task : MonoBehaviour
{
    public Item_TaskList m_TaskList;

    bool inited;
    PlayerData player;

    List<OneTaskData> taskDatas;

    public void Init(PlayerData player)
    {
        if (!inited)
        {
            inited = true;

            m_TaskList.itemIntCB = ButtonClicked;
            taskDatas = new List<OneTaskData>();
        }

        this.player = player;
        // Clearing on every call makes Init a full rebuild, so calling it again replaces the list
        // rather than appending to it.
        taskDatas.Clear();

        var doingTasks = player.DoingTaskList();

        for (int i = 0; i < doingTasks.Count; i++)
        {
            var taskData = player.FindTask(doingTasks[i]);
            taskData.CheckTaskProcess();
            taskDatas.Add(taskData);
        }

        taskDatas.Sort();

        List<object> data = new List<object>();

        for (int i = 0; i < taskDatas.Count; i++)
        {
            data.Add(taskDatas[i]);
        }

        m_TaskList.Init(data);
    }

    public void ButtonClicked(int index)
    {
        if (taskDatas.Count > index)
        {
            var taskConfig = Game.Data.GetTaskConfig(taskDatas[index].ID);
            var aimRequest = taskConfig.taskAim.N;
            var progress = taskDatas[index].progress;
        }
    }

    public void TaskReward(ArrayList parameters)
    {
        int error = (int)parameters[0];

        switch ((GenerError)error)
        {
            case GenerError.Success:
                int taskID = (int)parameters[1];

                int index = taskDatas.FindIndex((OneTaskData o) =>
                {
                    return o.ID == (uint)taskID;
                });

                if (index != -1)
                {
                    // The list view and taskDatas share the same index order, so both are removed
                    // at the same index to stay aligned.
                    m_TaskList.RemoveItem(index);
                    taskDatas.RemoveAt(index);
                }
                break;
        }
    }
    
    public void NewTask(ArrayList parameters)
    {
        player.CheckTask();
        Init(player);
    }
}
