/*
 * Plain data holder for an embedded widget frame: its start address, service host, user,
 * workgroup, token and redirect target.
 */
namespace ALRIMEX.Web.Main.Models
{
    public class EmbeddedWidgetModel
    {
        public string InitFrameUrl { get; set; }
        public string ServiceHost { get; set; }
        public string UserName { get; set; }
        public string Workgroup { get; set; }
        public string AuthToken { get; set; }
        public string RedirectUrl { get; set; }
    }
}
