/*
 * Carries what a dialog shown after an action needs: title, message, an optional custom partial
 * view with its model, a reload flag and a redirect URL.
 */
namespace MiroLin.Web.ViewModels
{
    public class ActionResultViewModel
    {
        public string DialogTitle { get; set; }

        public string DialogMessage { get; set; }

        public string CustomDialogPartialViewName { get; set; }

        public object CustomDialogViewModel { get; set; }

        public bool DoReloadAfterDialog { get; set; }

        public string MixedResultRedirectUrl { get; set; }
    }
}
