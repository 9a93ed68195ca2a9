namespace TigerSwLoadUtils.Engine
{
    /// <summary>
    /// Task describes one job for the Engine
    /// </summary>
    public class Task
    {
        /// <summary>
        /// Constructs a task of the given type; LoadSwPackages needs LoadSwPackagesTaskParameters
        /// </summary>
        public Task(TaskType type, object parameters = null)
        {
            Type = type;
            Parameters = parameters;
        }

        /// <summary>
        /// Type gets the kind of the task
        /// </summary>
        public TaskType Type { get; private set; }

        /// <summary>
        /// Parameters gets the parameters of the task, or null
        /// </summary>
        public object Parameters { get; private set; }

        /// <summary>
        /// Ready gets whether the engine has finished the task
        /// </summary>
        public bool Ready { get; internal set; }
    }
}
