namespace MiroLin.Web.Controllers.BaseController
{
    /// <summary>
    /// Builds a caption id from an entity.
    /// </summary>
    public interface IControllerWithAdditionalEntityCode
    {
        /// <summary>
        /// Get caption id for provided entity in accord with it's description in inherited controller
        /// </summary>
        /// <param name="entity">
        /// Entity 
        /// </param>
        string GetCaptionId(object entity);
    }
}
