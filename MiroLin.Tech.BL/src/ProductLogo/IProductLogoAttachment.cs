namespace MiroLin.Tech.BL.ProductLogo
{
    /// <summary>A model that carries the product logo as a file attachment (handled like an entity with file attachments).</summary>
    public interface IProductLogoAttachment
    {
    }
}
