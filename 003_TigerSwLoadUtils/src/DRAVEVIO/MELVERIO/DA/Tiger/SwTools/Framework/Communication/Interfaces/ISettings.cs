namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: ISettings.cs.
    /// 
    /// Description: Marks the settings object a communication is created with (FTPSettings, MMSSettings).
    /// </summary>
    public interface ISettings
    {
    }
}
