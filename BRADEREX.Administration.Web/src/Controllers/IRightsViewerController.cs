namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>Marks the controllers that show who holds which rights (functional rights, security by definition).</summary>
    public interface IRightsViewerController
    {
    }
}
