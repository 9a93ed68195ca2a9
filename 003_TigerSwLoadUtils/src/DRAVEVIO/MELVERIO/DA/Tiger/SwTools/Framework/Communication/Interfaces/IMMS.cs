namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: IMMS.cs.
    /// 
    /// Description: Contains the IMMS interface: a communication that reads and writes device data points.
    /// </summary>
    public interface IMMS : ICommunication
    {
        /// <summary>
        /// Reads the value of a data point ("logical device/variable").
        /// </summary>
        string Read(string dataPoint);

        /// <summary>
        /// Writes the value of a data point ("logical device/variable").
        /// </summary>
        void Write(string dataPoint, string value);
    }
}
