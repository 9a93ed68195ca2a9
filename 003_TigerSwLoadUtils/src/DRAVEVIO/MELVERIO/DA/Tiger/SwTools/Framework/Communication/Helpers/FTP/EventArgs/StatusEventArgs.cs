/*
 * Carries one progress report for a file operation: the operation, its status and a percentage. A
 * two-path operation sets Source and Destination and leaves Target null. A one-path operation sets
 * Target and leaves the other two null. Every value is fixed at construction because the setters
 * are private.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    using System;

    public class StatusEventArgs : System.EventArgs
    {
        private string _source;
        private string _destination;
        private string _target;
        private FileOperation _operation;
        private FileOperationStatus _status;
        /// <summary>
        /// Stored as given, with no range check, so its scale is whatever the code raising the
        /// event uses.
        /// </summary>
        private float _percentage;

        public StatusEventArgs(string source, string destination, FileOperation operation, FileOperationStatus status, float percentage)
        {
            Source = source;
            Destination = destination;
            Operation = operation;
            Status = status;
            Percentage = percentage;
        }

        public StatusEventArgs(string target, FileOperation operation, FileOperationStatus status, float percentage)
        {
            Target = target;
            Operation = operation;
            Status = status;
            Percentage = percentage;
        }

        public string Source
        {
            get { return _source; }
            private set { _source = value; }
        }

        public string Destination
        {
            get { return _destination; }
            private set { _destination = value; }
        }

        public string Target
        {
            get { return _target; }
            private set { _target = value; }
        }

        public FileOperation Operation
        {
            get { return _operation; }
            private set { _operation = value; }
        }

        public FileOperationStatus Status
        {
            get { return _status; }
            private set { _status = value; }
        }

        public float Percentage
        {
            get { return _percentage; }
            private set { _percentage = value; }
        }
    }
}
