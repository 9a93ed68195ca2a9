using System;
using System.ComponentModel;
using System.IO;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Reads and writes loader scripts: one command per line. A "Priority n" line gives the load
    /// order of the package and is not a command.
    /// </summary>
    public class ScriptParser
    {
        /// <summary>
        /// PRIORITY names the script line that holds the package priority
        /// </summary>
        private const string PRIORITY = "Priority";

        public ScriptParser()
        {
            Commands = new BindingList<Command>();
        }

        /// <summary>
        /// Commands gets the commands read by ParseScriptFile
        /// </summary>
        public BindingList<Command> Commands { get; private set; }

        /// <summary>
        /// Priority gets the value of the script's priority line, null when there is none
        /// </summary>
        public int? Priority { get; private set; }

        /// <summary>
        /// ParseScriptFile fills Commands and Priority from a script file; blank lines are skipped
        /// </summary>
        public void ParseScriptFile(string path)
        {
            Commands = new BindingList<Command>();
            Priority = null;

            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0) continue;

                Command command = new Command(line);

                if (string.Equals(command.CommandName, PRIORITY, StringComparison.OrdinalIgnoreCase))
                {
                    int priority;
                    if (command.Arguments.Count != 1 || !int.TryParse(command.Arguments[0], out priority))
                        throw new Exception("Invalid priority line in " + path + ": " + line);
                    Priority = priority;
                }
                else Commands.Add(command);
            }
        }

        /// <summary>
        /// SaveScriptFile writes the commands to a script file, one line each
        /// </summary>
        public void SaveScriptFile(BindingList<Command> commands, string path)
        {
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                foreach (Command command in commands) writer.WriteLine(command.ToString());
            }
        }
    }
}
