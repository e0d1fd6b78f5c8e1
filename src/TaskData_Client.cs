/*
 * Holds the client's task progress. CheckTask rebuilds rewaradList with the IDs of tasks whose
 * progress has reached their target. TaskType groups task IDs by their target type. Both methods
 * skip tasks with no config and start from cleared lists, so they can be rerun after taskDict
 * changes.
 */
using System.Collections.Generic;

public class TaskData_Client
{
      public Dictionary<int, OneTaskData> taskDict;
      public List<int> completedMainIDs;
      public List<int> completedDailyIDs;
      public List<int> rewaradList;
      Dictionary<int, List<int>> taskType;
      public TaskData_Client()
      {
            taskDict = new Dictionary<int, OneTaskData>();
            completedMainIDs = new List<int>();
            completedDailyIDs = new List<int>();
            rewaradList = new List<int>();
            taskType = new Dictionary<int, List<int>>();
      }
      public void CheckTask()
      {
            rewaradList.Clear();
            foreach (var item in taskDict.Values)
            {
                  var config = Game.Data.GetTaskConfig(item.ID);
                  if (config != null)
                  {
                        // A task qualifies once progress reaches the target count N. For example
                        // progress 10 against N 10 is listed.
                        if (item.progress >= config.taskAim.N)
                        {
                              rewaradList.Add(item.ID);
                        }
                  }
            }
      }
      public void TaskType()
      {
            // The grouping is rebuilt from scratch, so tasks removed from taskDict drop out.
            taskType.Clear();
            foreach (var item in taskDict.Keys)
            {
                  var ss = Game.Data.GetTaskConfig(item);
                  if (ss != null)
                  {
                        if (!taskType.ContainsKey(ss.taskAim.type))
                        {
                              taskType.Add(ss.taskAim.type, new List<int>());
                        }
                        taskType[ss.taskAim.type].Add(item);
                  }
            }
      }
}
