using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using TigerLoaderCoreUtils;
using TigerSwLoadUtils.Objects;
using TigerSwLoadUtils.Reporting;
using TigerSwLoadUtils.IEDInformation;
using Command = TigerLoaderCoreUtils.Command;

namespace TigerSwLoadUtils.Engine
{
	/// <summary>
    /// Engine class provides mechanisms for execution of commands
	/// </summary>
	public class Engine
	{
		#region Private constants
		
		/// <summary>
		/// TIGERSWLOADER specifies name of tigerswloader.exe
		/// </summary>
        private const string TIGERSWLOADER = "TigerSwLoader.exe";
        
        /// <summary>
        /// SCRIPT specifies name of script file
        /// </summary>
        private const string SCRIPT = "script.txt";
		#endregion


		/// <summary>
		/// Constructs an instance of Engine class
		/// </summary>
        public Engine(bool debug, string ip, string tigerSwLoaderLocation)
        {
            // m_debug must be set before InitTigerSwLoader, which reads it for the window settings
            // of the info run.
            m_debug = debug;
            m_ip = ip;
                       
            // With no location, m_tigerSwLoaderFile stays empty until LoadSwPackages sets it from
            // each package folder.
            if (!string.IsNullOrEmpty(tigerSwLoaderLocation))
                InitTigerSwLoader(tigerSwLoaderLocation);
            
            InitBackgroundWorker();
        }
        
        #region Events
        /// <summary>
        /// TaskReadyHandler delegate represents an event that is fired, when engine finishes with executing of a task
        /// </summary>
        /// <param name="task">specifies the task that was ready to return</param>
        public delegate void TaskReadyHandler(Task task);

        /// <summary>
        /// OnTaskReady event
        /// </summary>
        public event TaskReadyHandler OnTaskReady;
        #endregion

        #region Background worker

        /// <summary>
        /// m_backgroundWorker holds a background worker component
        /// </summary>
        private BackgroundWorker m_backgroundWorker = null;
        #endregion

        #region Private fields

        /// <summary>
        /// m_debug indicates whether debug mode is enabled or not
        /// </summary>
        private bool m_debug = false;

        /// <summary>
        /// m_ip holds IP information of the device
        /// </summary>
        private string m_ip = string.Empty;

        /// <summary>
        /// m_tigerSwLoaderFile holds path to TigerSwLoader.exe
        /// </summary>
        private string m_tigerSwLoaderFile = string.Empty;

        /// <summary>
        /// m_currentTaskScriptFile holds path to current task script file
        /// </summary>
        private string m_currentTaskScriptFile = string.Empty;

        /// <summary>
        /// m_logFile holds path to log file
        /// </summary>
        private string m_logFile = string.Empty;
        
        /// <summary>
        /// m_getEepromDataDatapointsFile holds path to file containing datapoints to fetch from eeeprom
        /// </summary>
        private string m_getEepromDataDatapointsFile = string.Empty;

        /// <summary>
        /// m_currentTask holds an instance of current task
        /// </summary>
        private Task m_currentTask;

        /// <summary>
        /// m_prodInfoFile holds path to product info file
        /// </summary>
        private string m_prodInfoFile = string.Empty;

        /// <summary>
        /// m_continueSwPackageLoading indicates whether sw package loading should continue or not
        /// </summary>
        private bool m_continueSwPackageLoading = false;

        /// <summary>
        /// m_backgroundWorkerCompletedEventHandled indicates whether backgroundworker's RunWorkerCompleted is processed
        /// </summary>
        private bool m_backgroundWorkerCompletedEventHandled = false;
        #endregion

        #region Public properties

        /// <summary>
        /// EepromDataResultFile property gets name of file containing eeprom data fetched from AP
        /// </summary>
        public string EepromDataResultFile { get; private set; }

        /// <summary>
        /// DirListResultFile property gets name of file containing get dir list from base ap language folder
        /// </summary>
        public string DirListResultFile { get; private set; }
        #endregion

        /// <summary>
        /// NotifyTaskReady notifies the OnTaskReady event handler when a task is ready to be returned
        /// </summary>
        private void NotifyTaskReady() { m_currentTask.Ready = true; if (OnTaskReady != null) { OnTaskReady(m_currentTask); } }
      
		/// <summary>
        /// InitTigerSwLoader initializes a TigerSwLoader.exe process
		/// </summary>
        /// <param name="path">specifies the folder containing TigerSwLoader.exe</param>
        private void InitTigerSwLoader(string path)
        {
            m_tigerSwLoaderFile = Path.Combine(path, TIGERSWLOADER);
            
            if (!File.Exists(m_tigerSwLoaderFile)) 
                throw new Exception(m_tigerSwLoaderFile + " does not exist!");

            // GetTempFileName creates an empty file. The loader's -info run fills it, ParseInfo
            // reads it, and then it is deleted.
            string tmpFile = Path.GetTempFileName();
            
			Process tigerSwLoader = new Process();
			tigerSwLoader.StartInfo.FileName = m_tigerSwLoaderFile;
			tigerSwLoader.StartInfo.Arguments = "-info \"" + tmpFile + "\"";
            // Debug mode shows the loader window; otherwise the loader runs hidden and without the
            // shell.
            tigerSwLoader.StartInfo.CreateNoWindow = !m_debug;
            tigerSwLoader.StartInfo.UseShellExecute = m_debug;
            
            tigerSwLoader.Start();
			tigerSwLoader.WaitForExit();
            tigerSwLoader.Dispose();
            try
            {
                TigerLoaderCoreUtils.InfoManager.ParseInfo(tmpFile);
            }
            finally
            {
                if(File.Exists(tmpFile)) File.Delete(tmpFile);
            }
        }

        /// <summary>
        /// InitBackgroundWorker initializes background worker
        /// </summary>
        private void InitBackgroundWorker()
        {
            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// CleanUpFiles cleans up temporary files
        /// </summary>
        private void CleanUpFiles()
        {
            // The package's own script.txt is never deleted, with the name compared without case.
            // Generated scripts such as temp scripts and modified_script.txt are deleted.
            if (Path.GetFileName(m_currentTaskScriptFile).ToLower() != SCRIPT && File.Exists(m_currentTaskScriptFile)) File.Delete(m_currentTaskScriptFile);
            if (File.Exists(m_logFile)) File.Delete(m_logFile);
            if (File.Exists(m_getEepromDataDatapointsFile)) File.Delete(m_getEepromDataDatapointsFile);
        }

        /// <summary>
        /// ResetFlags resets flags to original state
        /// </summary>
        private void ResetFlags()
        {
            // Both flags must be false before the next package starts, or the wait loop in
            // LoadSwPackages would pass on the previous run's completion.
            m_continueSwPackageLoading = false;
            m_backgroundWorkerCompletedEventHandled = false;
        }

        /// <summary>
        /// GetEepromData executes GetEepromData task
		/// </summary>
        private void GetEepromData()
        {
            try
            {
                // Each call creates three new temp files. CleanUpFiles removes the datapoints and
                // script files, but leaves EepromDataResultFile for the caller to read.
                m_getEepromDataDatapointsFile = Path.GetTempFileName();
                m_currentTaskScriptFile = Path.GetTempFileName();
                EepromDataResultFile = Path.GetTempFileName();

                MenuManager menuManager = new MenuManager();

                // MMS_read below reads the datapoint list from this file.
                menuManager.Document.Save(m_getEepromDataDatapointsFile);

                BindingList<Command> commands = new BindingList<Command>();

                // Logfile comes first so logging covers the whole script. m_logFile is set only in
                // debug mode, and that later decides whether the log is offered.
                if (m_debug)
                {
                    m_logFile = Path.GetTempFileName();
                    commands.Add(new Command("Logfile \"" + m_logFile + "\""));
                }

                // The FTP session only switches the device mode, and it is closed before the wait
                // and the MMS session.
                commands.Add(new Command("OpenFTP ftp_connection {DEFAULT} {DEFAULT}"));
                commands.Add(new Command("Mode application"));
                commands.Add(new Command("Close ftp_connection"));
                commands.Add(new Command("Wait 10"));
                commands.Add(new Command("OpenMMS mms_connection {DEFAULT} {DEFAULT}"));
                commands.Add(new Command("MMS_read \"" + m_getEepromDataDatapointsFile + "\" \"" + EepromDataResultFile + "\""));
                commands.Add(new Command("Close mms_connection"));

                ScriptParser scriptParser = new ScriptParser();

                scriptParser.SaveScriptFile(commands, m_currentTaskScriptFile);

                // Returns at once; the result arrives through OnTaskReady and RunWorkerCompleted.
                // RunWorkerAsync throws if a previous run is still busy.
                m_backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get eeprom data.", ex);
            }
		}

        /// <summary>
        /// GetDirListFromLanguageFolder executes GetDirListFromLanguageFolder command
        /// </summary>
        private void GetDirListFromLanguageFolder()
        {
            // Unlike GetEepromData, exceptions here propagate unwrapped.
            m_currentTaskScriptFile = Path.GetTempFileName();
            DirListResultFile = Path.GetTempFileName();

            BindingList<Command> commands = new BindingList<Command>();

            if (m_debug)
            {
                m_logFile = Path.GetTempFileName();
                commands.Add(new Command("Logfile \"" + m_logFile + "\""));
            }
            
            commands.Add(new Command("OpenFTP ftp_connection {DEFAULT} {DEFAULT}"));
            commands.Add(new Command("Mode application"));
            // The directory listing is written to DirListResultFile, which CleanUpFiles does not
            // delete.
            commands.Add(new Command(string.Format("GetDirList \"{0}\" \"{1}\"", "c:\\htdocs\\language", DirListResultFile)));
            commands.Add(new Command("Close ftp_connection"));
            
            ScriptParser scriptParser = new ScriptParser();

            scriptParser.SaveScriptFile(commands, m_currentTaskScriptFile);

            m_backgroundWorker.RunWorkerAsync();
        }

		/// <summary>
		/// LoadSwPackages executes LoadSwPackages task
		/// </summary>
		private void LoadSwPackages()
		{
            try
            {
                LoadSwPackagesTaskParameters taskParameters;

                if (m_currentTask.Parameters is LoadSwPackagesTaskParameters)
                    taskParameters = (LoadSwPackagesTaskParameters)m_currentTask.Parameters;
                else throw new Exception("Invalid task parameters, excepting LoadSwPackagesTaskParameters!");

                // m_prodInfoFile is never cleared, so every later run of this engine also passes
                // -prodinfo.
                m_prodInfoFile = taskParameters.ProductInfoLocation;

                foreach (Software sw in taskParameters.Softwares)
                {
                    // Each package folder must hold its own TigerSwLoader.exe. The loader path is
                    // switched to that copy before the run.
                    InitTigerSwLoader(sw.Path);

                    ScriptParser scriptParser = new ScriptParser();
                    scriptParser.ParseScriptFile(Path.Combine(sw.Path, SCRIPT));

                    CommandManager commandManager = new CommandManager(scriptParser.Commands);

                    // Inserted at index 0 so that Base sw precedes every command from the package
                    // script.
                    commandManager.Commands.Insert(0, new Command("Base sw \"" + sw.Path + "\""));

                    foreach (Command command in commandManager.Commands)
                    {
                        // Only the first Logfile command is redirected, to a file next to the
                        // product info file. Example: product info D:\out\prod.xml and BOM X1 give
                        // D:\out\TigerSwLoader_Log_X1.txt.
                        if (command.CommandName == "Logfile")
                        {
                            command.Arguments[0] = Path.Combine(Path.GetDirectoryName(taskParameters.ProductInfoLocation), "TigerSwLoader_Log_" + sw.BOM + ".txt");
                            break;
                        }
                    }

                    // Written into the package folder. CleanUpFiles deletes it after success
                    // because its name is not script.txt.
                    m_currentTaskScriptFile = Path.Combine(sw.Path, "modified_script.txt");

                    scriptParser.SaveScriptFile(commandManager.Commands, m_currentTaskScriptFile);

                    // An earlier task or a failed load leaves the flags set; the wait below needs
                    // them cleared.
                    ResetFlags();
                    m_backgroundWorker.RunWorkerAsync();

                    // Both conditions are needed because IsBusy turns false before the completed
                    // handler has set m_continueSwPackageLoading and the handled flag.
                    while (m_backgroundWorker.IsBusy || !m_backgroundWorkerCompletedEventHandled) { System.Threading.Thread.Sleep(1); }

                    // A failed or canceled package stops the remaining ones, and its modified
                    // script is kept.
                    if (m_continueSwPackageLoading)
                    {
                        CleanUpFiles();
                        ResetFlags();
                    }
                    else throw new Exception("Error occured while loading sw package " + sw.Path);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to run script. " + ex.Message);
            }
        }
        
        /// <summary>
        /// ShowLogfile shows log file if exists
        /// </summary>
        private void ShowLogfile()
        {
            const string message_title = "Show log file";

            StringBuilder message = new StringBuilder();

            message.AppendLine("Log file is available, would you like to open it?");
            message.Append(Environment.NewLine);
            message.AppendLine("Be aware that log file will be deleted after closing log file viewer. If you would like to save file, please do so before closing the viewer.");

            MessageBoxIcon messageIcon = MessageBoxIcon.Question;
            MessageBoxButtons messageButtons = MessageBoxButtons.YesNo;

            switch (MessageBox.Show(message.ToString(), message_title, messageButtons, messageIcon))
            {
                case DialogResult.Yes:
                    // Opens the log with its associated application. The Exited handler deletes
                    // the log once that process ends.
                    Process logViewerProcess = new Process();
                    logViewerProcess.EnableRaisingEvents = true;
                    logViewerProcess.Exited += new EventHandler(logViewerProcess_Exited);
                    logViewerProcess.StartInfo.FileName = m_logFile;
                    logViewerProcess.Start();
                    break;
                case DialogResult.No:
                default:
                    break;
            }
        }
      
		#region Public methods
        
        /// <summary>
		/// ExecuteTask starts executing a command
		/// </summary>
        /// <param name="task">specifies the task to be executed</param>
        public void ExecuteTask(Task task) 
        {
            m_currentTask = task;
            
            // Unknown task types do nothing and raise no OnTaskReady.
            switch (m_currentTask.Type)
            {
                case TaskType.GetEepromData:
                    GetEepromData();
                    break;
                case TaskType.GetDirListFromLanguageFolder:
                    GetDirListFromLanguageFolder();
                    break;
                case TaskType.LoadSwPackages:
                    // LoadSwPackages blocks until every package has run; the other tasks return
                    // while the worker runs.
                    LoadSwPackages();
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Stop asks the user for confirmation and stops current execution
        /// </summary>
        public void Stop()
        {
            try
            {
                string messageTitle = "Stop";
                string message = "Stop updating?";

                MessageBoxIcon messageIcon = MessageBoxIcon.Question;
                MessageBoxButtons messageButtons = MessageBoxButtons.OKCancel;

                switch (MessageBox.Show(message, messageTitle, messageButtons, messageIcon))
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.OK:
                        // CancelAsync only sets CancellationPending; DoWork polls it and kills the
                        // loader.
                        if (m_backgroundWorker.IsBusy)
                            m_backgroundWorker.CancelAsync();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to stop updating.", ex);
            }
        }
        
        /// <summary>
        /// Reset resets engine into default state
        /// </summary>
        public void Reset()
        {
            CleanUpFiles();
        }
        #endregion
        
        #region Event handlers
		/// <summary>
        /// m_backgroundWorker_DoWork handles DoWork event of m_backgroundWorker object
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Any exception below leaves this false, so the completed handler reports failure,
                // and OnTaskReady is then not raised.
                e.Result = false;

                // The body runs at most once because of the break at its end. The condition only
                // skips the launch when cancellation is already pending.
                while (!m_backgroundWorker.CancellationPending)
                {
                    Process tigerSwLoader = new Process();
                    tigerSwLoader.StartInfo.FileName = m_tigerSwLoaderFile;
                    StringBuilder args = new StringBuilder();
                    args.Append(string.Format("-ip {0}", m_ip));
                    args.Append(string.Format(" -script \"{0}\"", m_currentTaskScriptFile));
                    
                    if (!string.IsNullOrEmpty(m_prodInfoFile))
                    {
                        args.Append(string.Format(" -prodinfo \"{0}\"", m_prodInfoFile));
                    }

                    Version checkVersionMin = null;
                    Version tigerSwLoaderVersion = null;

                    if (m_debug)
                    {
                        checkVersionMin = new Version("2.8.4.4");
                        tigerSwLoaderVersion = new Version(FileVersionInfo.GetVersionInfo(m_tigerSwLoaderFile).FileVersion);

                        if (tigerSwLoaderVersion.CompareTo(checkVersionMin) >= 0)
                        {
                            args.Append(string.Format(" -debug"));
                        }

                        checkVersionMin = new Version("1.0.0.3");

                        if (tigerSwLoaderVersion.CompareTo(checkVersionMin) >= 0)
                        {
                            args.Append(string.Format(" -waitforkeypress"));
                        }
                    }
                    else
                    {
                        tigerSwLoader.StartInfo.CreateNoWindow = true;
                        tigerSwLoader.StartInfo.UseShellExecute = false;
                    }

                    tigerSwLoader.StartInfo.Arguments = args.ToString();

                    tigerSwLoader.Start();

                    do
                    {
                        System.Threading.Thread.Sleep(1);

                        if (m_backgroundWorker.CancellationPending)
                        {
                            tigerSwLoader.Kill(); break;
                        }

                        // A hung loader is killed and the run ends; the exit code then decides the
                        // result. Responding means something on Windows only (Mono always gives false).
                        if (!tigerSwLoader.HasExited && Environment.OSVersion.Platform == PlatformID.Win32NT && !tigerSwLoader.Responding)
                        {
                            MessageReporter.Report("Process is not responding, trying to kill process.", MessageReporter.MessageType.Error);

                            if (!tigerSwLoader.HasExited) tigerSwLoader.Kill();

                            break;
                        }
                    }
                    while (!tigerSwLoader.HasExited);

                    while (!tigerSwLoader.HasExited) System.Threading.Thread.Sleep(1);

                    // ExitCode is read only after the wait above, because it throws while the
                    // process is still running and Kill returns before the process has ended.
                    if (tigerSwLoader.ExitCode == 0)
                    {
                        e.Result = true;
                    }
                    else
                    {
                        e.Result = false;
                    }
                    tigerSwLoader.Dispose();
                    break;
                }

                // Raised on the worker thread, before RunWorkerCompleted, and also after failure
                // or cancel. Subscribers must marshal to the UI thread.
                NotifyTaskReady();

                if (m_backgroundWorker.CancellationPending)
                {
                    // With e.Cancel set, the completed handler sees Cancelled and never reads
                    // Result, which would throw in that state.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageReporter.Report(ex.Message, MessageReporter.MessageType.Error);
            }
		}
        
        /// <summary>
        /// m_backgroundWorker_RunWorkerCompleted handles RunWorkerCompleted event of m_backgroundWorker object
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string messageTitle = string.Empty;
            bool cleanUpFiles = true;
            // Starts pessimistic; only the success branch sets it true.
            m_continueSwPackageLoading = false;

            try
            {
                string message = string.Empty;
                MessageReporter.MessageType type = MessageReporter.MessageType.Error;

                if (e.Cancelled)
                {
                    message = "The operation was canceled by user.";
                    type = MessageReporter.MessageType.Warning;
                }
                else if (e.Error != null)
                {
                    message = "An error occured: " + e.Error.Message;
                    type = MessageReporter.MessageType.Error;
                }
                else if (!(bool)e.Result)
                {
                    message = "TigerSwLoader.exe reported failure. Script execution or process itself failed.";
                    type = MessageReporter.MessageType.Error;
                }
                else if ((bool)e.Result)
                {
                    message = "Process was completed successfully.";
                    type = MessageReporter.MessageType.Info;
                }

                if (type == MessageReporter.MessageType.Error || type == MessageReporter.MessageType.Warning)
                {
                    cleanUpFiles = false;

                    MessageReporter.Report(message, type);

                    // m_logFile is set only by debug-mode tasks, so the log is offered only after
                    // one of them.
                    if (!string.IsNullOrEmpty(m_logFile))
                    {
                        ShowLogfile();
                    }
                }
                else
                {
                    m_continueSwPackageLoading = true;
                }
                
                // Set last, after m_continueSwPackageLoading, because the wait loop in
                // LoadSwPackages reads it to know the outcome is final.
                m_backgroundWorkerCompletedEventHandled = true;
            }
            catch (Exception ex)
            {
                MessageReporter.Report(ex.Message, MessageReporter.MessageType.Error);
                // The outcome stays a failure, but the wait loop must still end.
                m_backgroundWorkerCompletedEventHandled = true;
            }
        }


        /// <summary>
        /// logViewerProcess_Exited handles exited event
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void logViewerProcess_Exited(object sender, EventArgs e)
        {
            // Runs on a thread pool thread when the viewer exits, since no SynchronizingObject is
            // set. The viewed file is deleted, not the log of a task started since.
            string logFile = ((Process)sender).StartInfo.FileName;
            if (!string.IsNullOrEmpty(logFile) && File.Exists(logFile))
                File.Delete(logFile);
        }
		#endregion
	}
}
