// Stand-in for the sign-in server that Sage.fcs.client calls (its SCAS, SCPS and SCDTS addresses): a plain HTTP
// server on 127.0.0.1 that hands out an RSA key for password encryption, signs in the one user given at start with
// that user's password, lists the workgroups and the function rights of a signed-in session, ends sessions, and
// always refuses to create or grant a licence. Any other call is answered 404.
// Usage: mono SageFcsServer.exe PORT USER PASSWORD [WORKGROUP ...]   (default workgroup: DEFAULT)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace SageFcsServer
{
    public static class Program
    {
        static readonly JavaScriptSerializer s_Json = new JavaScriptSerializer();
        static readonly RSACryptoServiceProvider s_Rsa = new RSACryptoServiceProvider(2048);
        static readonly Dictionary<string, string[]> s_Sessions = new Dictionary<string, string[]>(); // token -> user, workgroup
        static string s_User, s_Password;
        static string[] s_Workgroups;

        static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1], args[2], args.Skip(3).ToArray());
            Console.WriteLine("Sign-in stand-in listening on http://127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int p_iPort, string p_strUser, string p_strPassword, params string[] p_Workgroups)
        {
            s_User = p_strUser;
            s_Password = p_strPassword;
            s_Workgroups = p_Workgroups.Length > 0 ? p_Workgroups : new[] { "DEFAULT" };
            HttpListener l_oListener = new HttpListener();
            l_oListener.Prefixes.Add("http://127.0.0.1:" + p_iPort + "/");
            l_oListener.Start();
            new Thread(() => { while (l_oListener.IsListening) Serve(l_oListener); }) { IsBackground = true }.Start();
            return l_oListener;
        }

        static void Serve(HttpListener p_oListener)
        {
            HttpListenerContext l_oCtx;
            try { l_oCtx = p_oListener.GetContext(); } catch (Exception) { return; }
            int l_iStatus = 200;
            object l_oRep;
            try
            {
                string l_strBody = new StreamReader(l_oCtx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Dictionary<string, object> l_oReq = l_strBody.Trim().Length == 0 ? new Dictionary<string, object>() : s_Json.Deserialize<Dictionary<string, object>>(l_strBody);
                l_oRep = Answer(l_oCtx.Request.Url.AbsolutePath, l_oReq, l_oCtx.Request.Headers, ref l_iStatus);
            }
            catch (Exception ex)
            {
                l_iStatus = 500;
                l_oRep = Error(1, ex.Message);
            }
            Console.WriteLine(l_oCtx.Request.Url.AbsolutePath + " -> " + l_iStatus);
            byte[] l_Data = Encoding.UTF8.GetBytes(s_Json.Serialize(l_oRep));
            l_oCtx.Response.StatusCode = l_iStatus;
            l_oCtx.Response.ContentType = "application/json";
            l_oCtx.Response.OutputStream.Write(l_Data, 0, l_Data.Length);
            l_oCtx.Response.Close();
        }

        static object Ok() => new { number = 0, hresult = 0, description = "" };
        static object Error(int p_iNumber, string p_strText) => new { error = new { number = p_iNumber, hresult = unchecked((int)0x80070005), description = p_strText } };
        static string Hex(byte[] p_Data) => BitConverter.ToString(p_Data).Replace("-", "");

        static object Answer(string p_strPath, Dictionary<string, object> p_oReq, System.Collections.Specialized.NameValueCollection p_Headers, ref int p_iStatus)
        {
            switch (p_strPath)
            {
                case "/getrsapublickeyforpwdcrypt":
                    RSAParameters l_oKey = s_Rsa.ExportParameters(false);
                    return new { error = Ok(), rsapublickey = new { keysize = s_Rsa.KeySize, modulus = Hex(l_oKey.Modulus), exponent = Hex(l_oKey.Exponent) } };
                case "/workgroups":
                    return new { error = Ok(), selectedworkgroup = s_Workgroups[0], workgroups = s_Workgroups };
                case "/login":
                    return Login(p_oReq);
            }

            // Every other call belongs to a session: the token headers must name one.
            string[] l_oSession;
            string l_strToken = p_Headers["SageAuth"] ?? "";
            lock (s_Sessions)
                if (!s_Sessions.TryGetValue(l_strToken, out l_oSession) || l_oSession[0] != p_Headers["SageUser"] || l_oSession[1] != p_Headers["SageWkGrp"])
                {
                    p_iStatus = 403;
                    return Error(403, "No such session.");
                }

            switch (p_strPath)
            {
                case "/verifywebsession":
                    return new { error = Ok() };
                case "/disconnect":
                    lock (s_Sessions) s_Sessions.Remove(l_strToken);
                    return new { error = Ok() };
                case "/functionrights":
                case "/functionrightsbyuser":
                case "/functionrightsbyprofile":
                    // The one user holds every right asked for; any other user or a profile holds none.
                    bool l_bRight = p_strPath == "/functionrights" || (p_strPath == "/functionrightsbyuser" && string.Equals(p_oReq["user"] as string, s_User, StringComparison.OrdinalIgnoreCase));
                    object l_Functions;
                    p_oReq.TryGetValue("functions", out l_Functions);
                    return new { error = Ok(), functions = ((System.Collections.IEnumerable)l_Functions ?? new object[0]).Cast<string>().Select(f => new { function = f, right = l_bRight }).ToArray() };
                case "/Environment/licenselist":
                case "/Environment/defaultlicenselist":
                    return new { error = Ok(), licenses = new object[0], products = new object[0] };
                case "/Environment/licensecreate":
                case "/Environment/licenseupdate":
                case "/Environment/defaultlicensecreate":
                case "/Environment/defaultlicenseupdate":
                    return Error(2, "This server grants no licence.");
            }
            p_iStatus = 404;
            return Error(404, "Unknown call " + p_strPath);
        }

        static object Login(Dictionary<string, object> p_oReq)
        {
            string l_strPassword = (string)p_oReq["password"] ?? "";
            if ((string)p_oReq["pwdcryptype"] == "RSA")
            {
                string l_strHex = Encoding.UTF8.GetString(Convert.FromBase64String(l_strPassword));
                byte[] l_Crypted = Enumerable.Range(0, l_strHex.Length / 2).Select(i => Convert.ToByte(l_strHex.Substring(i * 2, 2), 16)).ToArray();
                l_strPassword = Encoding.UTF8.GetString(s_Rsa.Decrypt(l_Crypted, false));
            }
            else
                l_strPassword = Encoding.UTF8.GetString(Convert.FromBase64String(l_strPassword));

            string l_strUser = (string)p_oReq["user"], l_strWorkgroup = (string)p_oReq["workgroup"];
            if (!string.Equals(l_strUser, s_User, StringComparison.OrdinalIgnoreCase) || l_strPassword != s_Password)
                return Error(1, "Invalid user or password.");
            if (!s_Workgroups.Contains(l_strWorkgroup))
                return Error(1, "Unknown workgroup " + l_strWorkgroup + ".");

            string l_strToken = Guid.NewGuid().ToString("N");
            lock (s_Sessions) s_Sessions[l_strToken] = new[] { l_strUser, l_strWorkgroup };
            return new { error = Ok(), authorization = l_strToken, description = "", twofactorauth = "0", fcsuser = l_strUser, idpurl = "" };
        }
    }
}
