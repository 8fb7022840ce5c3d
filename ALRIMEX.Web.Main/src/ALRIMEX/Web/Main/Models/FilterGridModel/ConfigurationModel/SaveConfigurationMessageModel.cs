namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    /// <summary>The answer to saving or deleting a filter or layout: the message to show and the stored configuration's id.</summary>
    public class SaveConfigurationMessageModel
    {
        public string Message { get; set; }

        public long Id { get; set; }
    }
}
