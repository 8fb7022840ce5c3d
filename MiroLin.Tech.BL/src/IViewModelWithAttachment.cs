/*
 * View models with attachments expose a settable regular expression string, RegExp.
 */
namespace MiroLin.Tech.BL
{
    public interface IViewModelWithAttachment
    {
        string RegExp { get; set; }
    }
}
