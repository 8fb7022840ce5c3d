namespace ALRIMEX.Web.Main.Models.AuthenticationModel {
    /// <summary>What the sign-in form posts.</summary>
    public class LogOnModel {
        public virtual string UserName { get; set; }
        public virtual string Password { get; set; }
    }
}
