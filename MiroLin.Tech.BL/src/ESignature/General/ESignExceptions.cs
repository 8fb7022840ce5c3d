using System;

namespace MiroLin.Tech.BL.ESignature.General
{
    /// <summary>The e-signature platform answered an error; the message is the platform's.</summary>
    public class ESignApiException : Exception
    {
        public ESignApiException(string message) : base(message) { }
    }

    /// <summary>The e-signature platform needs the user's consent before acting for him.</summary>
    public class ConsentRequiredException : Exception
    {
        public ConsentRequiredException(string message) : base(message) { }
    }

    /// <summary>The access token given to the e-signature platform is not (or no longer) valid.</summary>
    public class InvalidAccessTokenException : Exception
    {
        public InvalidAccessTokenException(string message) : base(message) { }
    }
}
