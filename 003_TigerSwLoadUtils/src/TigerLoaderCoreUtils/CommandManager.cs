using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Holds the commands of a script while they are changed before saving.
    /// </summary>
    public class CommandManager
    {
        public CommandManager(BindingList<Command> commands)
        {
            Commands = commands;
        }

        /// <summary>
        /// Commands gets the held commands
        /// </summary>
        public BindingList<Command> Commands { get; private set; }
    }
}
