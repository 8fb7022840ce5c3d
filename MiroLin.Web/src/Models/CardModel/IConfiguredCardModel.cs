namespace MiroLin.Web.Models.CardModel
{
    /// <summary>
    /// Supplies the title shown for the card.
    /// </summary>
    public interface IConfiguredCardModel
    {
        /// <summary>
        /// Gets the view title
        /// </summary>
        string GetEntityTitle();
    }
}
