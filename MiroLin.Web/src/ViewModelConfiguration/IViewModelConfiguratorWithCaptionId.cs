namespace MiroLin.Web.ViewModelConfiguration
{
    /// <summary>
    /// Same contract as IControllerWithAdditionalEntityCode.
    /// </summary>
    public interface IViewModelConfiguratorWithCaptionId
    {
        /// <summary>
        /// Gets the caption id
        /// </summary>
        string GetCaptionId(object entity);
    }
}
