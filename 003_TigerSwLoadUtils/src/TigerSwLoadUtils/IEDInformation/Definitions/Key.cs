namespace TigerSwLoadUtils.IEDInformation.Definitions
{
    /// <summary>
    /// Menu keys: the element names of the menu definitions that carry an IED value, and the
    /// Language_a_b_c names of the language IDs of the variant list.
    /// </summary>
    public enum Key
    {
        ConfigurationName,
        ProductSeries,
        NumberOfSlots,
        SerialNumber,
        OrderCode,
        SoftwareVersion,
        Module1ArticleNumber,
        Module1ConnectionName,
        Module1InterfaceID,
        Module1Connection,
        Module1ConnectionDescription,
        Module1SlotNumber,
        Module1ID,
        Module1Description,
        Module1LN,
        Module2ArticleNumber,
        Module2ConnectionName,
        Module2InterfaceID,
        Module2Connection,
        Module2ConnectionDescription,
        Module2SlotNumber,
        Module2ID,
        Module2Description,
        Module2LN,
        Module3ArticleNumber,
        Module3ConnectionName,
        Module3InterfaceID,
        Module3Connection,
        Module3ConnectionDescription,
        Module3SlotNumber,
        Module3ID,
        Module3Description,
        Module3LN,
        Module4ArticleNumber,
        Module4ConnectionName,
        Module4InterfaceID,
        Module4Connection,
        Module4ConnectionDescription,
        Module4SlotNumber,
        Module4ID,
        Module4Description,
        Module4LN,
        Language_en_gb_1,
        Language_de_de_1,
        Language_en_us_1
    }
}
