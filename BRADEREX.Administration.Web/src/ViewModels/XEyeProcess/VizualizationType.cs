namespace BRADEREX.Administration.Web.ViewModels.XEyeProcess
{
    /// <summary>How a ticket shows its entity: the entity's revision it was raised on, or the shadow copy kept with the ticket.</summary>
    public enum VizualizationType
    {
        EntityVersion,
        ShadowCopy
    }
}
