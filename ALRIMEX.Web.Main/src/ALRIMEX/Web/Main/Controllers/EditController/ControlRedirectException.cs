using System;

namespace ALRIMEX.Web.Main.Controllers.EditController
{
    /// <summary>Raised when a card can show neither the saved entity nor its errors: the request is redirected instead.</summary>
    public class ControlRedirectException : Exception
    {
    }
}
