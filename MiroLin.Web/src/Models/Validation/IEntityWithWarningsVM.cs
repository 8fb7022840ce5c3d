/*
 * A view model carrying a flag that hides its warning dialog.
 */
namespace MiroLin.Web.Models.Validation
{
    public interface IEntityWithWarningsVM
    {
        bool IsToHideWarningDialog { get; set; }
    }
}
