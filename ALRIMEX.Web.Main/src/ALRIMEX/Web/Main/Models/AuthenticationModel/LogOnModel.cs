namespace ALRIMEX.Web.Main.Models.AuthenticationModel {
    /// <summary>What the sign-in form posts.</summary>
    // Required on the server too: LogOnModelValidator's rules reach only the client, and an empty name must not reach the membership service.
    public class LogOnModel {
        [System.ComponentModel.DataAnnotations.Required]
        public virtual string UserName { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public virtual string Password { get; set; }
    }
}
