namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    /// <summary>What the configuration page is told after saving or deleting a setting: the message to show, if any.</summary>
    public class SaveConfigurationMessageModel
    {
        public string Message { get; set; }
    }
}
