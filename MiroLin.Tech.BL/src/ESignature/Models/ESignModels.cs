namespace MiroLin.Tech.BL.ESignature.Models
{
    /// <summary>A document sent for signature, its content in base 64.</summary>
    public class ESignDocument
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DocBase64 { get; set; }
        public string Extension { get; set; }
    }

    public class ESignRecipient
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public RecipientType Type { get; set; }
        public int RoutingOrder { get; set; } = 1;
    }

    /// <summary>The user of the signature service the application acts as.</summary>
    public class ESignUser
    {
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
    }

    /// <summary>The signature service account of the current session and its token.</summary>
    public class ESignAccount
    {
        public string AccountId { get; set; }
        public string BaseUri { get; set; }
        public string AccessToken { get; set; }
        public System.DateTime? ExpiresAt { get; set; }
    }
}
