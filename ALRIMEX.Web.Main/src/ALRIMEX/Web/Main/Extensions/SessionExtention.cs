/*
 * Ends an HTTP session by abandoning it, and throws NullReferenceException when the session is
 * null.
 */
using System;
using System.Web.SessionState;

namespace ALRIMEX.Web.Main.Extensions
{
    public static class SessionExtention
    {
        #region Methods

        public static void InitializeSessionEnd(this HttpSessionState session)
        {
            if (session == null)
                throw new NullReferenceException("Try end null session");

            session.Abandon();
        }

        #endregion
    }
}
