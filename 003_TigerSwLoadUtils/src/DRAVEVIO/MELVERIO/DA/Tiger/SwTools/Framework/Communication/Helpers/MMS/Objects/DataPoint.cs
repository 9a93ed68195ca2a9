namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Objects
{
    /// <summary>
    /// A data point in the form "logical device/variable", e.g. LD0/LLN0$DC$SerNum: the text before
    /// the first '/' is the logical device, the rest is the variable name.
    /// </summary>
    internal class DataPoint
    {
        public DataPoint(string dataPoint)
        {
            int separator = dataPoint.IndexOf('/');
            LogicalDevice = dataPoint.Substring(0, separator);
            VariableName = dataPoint.Substring(separator + 1);
        }

        public string LogicalDevice { get; private set; }

        public string VariableName { get; private set; }

        public string Value { get; set; }
    }
}
