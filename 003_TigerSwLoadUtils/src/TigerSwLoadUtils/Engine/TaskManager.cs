/*
 * Holds a list of Task objects and reports Ready only when every task in it is ready.
 */
using System.Collections.Generic;
using TigerSwLoadUtils.Logging.LogEvents;
namespace TigerSwLoadUtils.Engine
{
    public class TaskManager
    {
        public TaskManager()
        {
            Tasks = new List<Task>();
        }

        public List<Task> Tasks
        {
            get;
            private set;
        }
        public bool Ready
        {
            get
            {
                // With no tasks the loop is skipped, so an empty list counts as ready.
                if (Tasks != null && Tasks.Count > 0)
                {
                    foreach (Task task in Tasks)
                    {
                        if (!task.Ready)
                            return false;
                    }
                }
                return true;
            }
        }
    }
}
