/*
 * Maps each CommandEnum to the text sent to the FTP server, using a table read from the
 * Commands.xml resource embedded in this assembly. The table is loaded when GetCmd first finds it
 * empty, and every later call reuses it.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers
{
    internal static class CommandManager
    {
        #region Private

        /// <summary>
        /// Keyed by CommandEnum. Filled from the embedded XML on the first GetCmd call.
        /// </summary>
        private static Hashtable _commands;

        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // The name is the definitions namespace plus the file name. If no resource has
                // that name, the stream is null, the StreamReader constructor throws, and the
                // catch wraps that exception.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream
                    ("DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Definitions." + "Commands.xml");

                textReader = new StreamReader(stream);
                XmlSerializer serializer = new XmlSerializer(typeof(System.Collections.Generic.List<Command>));

                System.Collections.Generic.List<Command> commands = (System.Collections.Generic.List<Command>)
                    serializer.Deserialize(textReader);

                _commands = new Hashtable();

                foreach (Command command in commands)
                {
                    // Hashtable.Add throws on a repeated Enumeration, so each command may appear
                    // only once in the XML.
                    _commands.Add(command.Enumeration, command);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize commands from XML.", ex);
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }
        }

        #endregion Private

        #region Internal

        /// <summary>
        /// Gets the command text sent to the server, e.g. "RETR" for TransferCopyOfFile.
        /// </summary>
        internal static string GetCmd(CommandEnum command)
        {
            if (_commands == null)
            {
                DeserializeFromXML();
            }

            // Each CommandEnum passed in needs an entry in the XML; the lookup yields null for any
            // other.
            return ((Command)_commands[command]).Cmd;
        }

        #endregion Internal
    }
}
