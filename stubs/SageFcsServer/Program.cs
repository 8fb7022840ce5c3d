// Stand-in for the sign-in server that Sage.fcs.client calls (its SCAS, SCPS and SCDTS addresses): a plain HTTP
// server on 127.0.0.1 that hands out an RSA key for password encryption, signs in the one user given at start with
// that user's password, signs in a service (loginsrvc: the service name signed with the private key of the client's
// certificate, found by its serial number in the store of the machine's user; the session's token answered encrypted
// with the certificate's public key, the session's user SRVC_<service>; an unknown certificate, a wrong signature or
// workgroup refused), tells a session whether the one user is known (checkuser: any other refused), lists the
// workgroups and the function rights of a signed-in session, ends sessions, and always refuses to create or grant a
// licence. At the SCDTS address it is also the banking service the Cash transfers are sent to (<address>/DTSPAY/...)
// by a session of that user: it takes a posted batch of transfers (sendbatch, answered by a job id), answers the job's
// status (followbatch: the batch's transactions generated, TrnGenerated, gzipped JSON in base 64) and which of the
// posted transaction references it already took, with their job (checktrnref). The jobs are kept in memory. Any other
// call is answered 404.
// Usage: mono SageFcsServer.exe PORT USER PASSWORD [WORKGROUP ...]   (default workgroup: DEFAULT)
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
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
        static readonly Dictionary<string, Job> s_Jobs = new Dictionary<string, Job>(); // job id -> the batch taken
        static string s_User, s_Password;
        static string[] s_Workgroups;

        static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1], args[2], args.Skip(3).ToArray());
            Console.WriteLine("Sign-in and banking service stand-in listening on http://127.0.0.1:" + args[0]);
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
                // The client names the fields in lower case (user, password, workgroup), the banking service's callers in Pascal case.
                Dictionary<string, object> l_oReq = new Dictionary<string, object>(l_strBody.Trim().Length == 0 ? new Dictionary<string, object>() : s_Json.Deserialize<Dictionary<string, object>>(l_strBody), StringComparer.OrdinalIgnoreCase);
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
                case "/loginsrvc":
                    return LoginService(p_oReq);
            }

            // Every other call belongs to a session: the token headers must name one.
            string[] l_oSession;
            string l_strToken = p_Headers["SageAuth"] ?? "";
            lock (s_Sessions)
                if (!s_Sessions.TryGetValue(l_strToken, out l_oSession) || !string.Equals(l_oSession[0], p_Headers["SageUser"], StringComparison.OrdinalIgnoreCase) || l_oSession[1] != p_Headers["SageWkGrp"])
                {
                    p_iStatus = 403;
                    return Error(403, "No such session.");
                }

            switch (p_strPath)
            {
                case "/verifywebsession":
                    return new { error = Ok() };
                case "/checkuser":
                    return string.Equals(p_oReq["user"] as string, s_User, StringComparison.OrdinalIgnoreCase) ? new { error = Ok() } : Error(1, "Unknown user " + p_oReq["user"] + ".");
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
                case "/DTSPAY/sendbatch":
                    return SendBatch(p_oReq);
                case "/DTSPAY/followbatch":
                    return FollowBatch(p_oReq);
                case "/DTSPAY/checktrnref":
                    return CheckTrnRef(p_oReq);
            }
            p_iStatus = 404;
            return Error(404, "Unknown call " + p_strPath);
        }

        static object Login(Dictionary<string, object> p_oReq)
        {
            object l_oValue;
            string l_strPassword = (string)p_oReq["password"] ?? "";
            if (p_oReq.TryGetValue("pwdcryptype", out l_oValue) && (string)l_oValue == "RSA")
            {
                string l_strHex = Encoding.UTF8.GetString(Convert.FromBase64String(l_strPassword));
                byte[] l_Crypted = Enumerable.Range(0, l_strHex.Length / 2).Select(i => Convert.ToByte(l_strHex.Substring(i * 2, 2), 16)).ToArray();
                l_strPassword = Encoding.UTF8.GetString(s_Rsa.Decrypt(l_Crypted, false));
            }
            else
                l_strPassword = Encoding.UTF8.GetString(Convert.FromBase64String(l_strPassword));

            string l_strUser = (string)(p_oReq.TryGetValue("user", out l_oValue) ? l_oValue : p_oReq["UserName"]), l_strWorkgroup = (string)p_oReq["workgroup"];
            if (!string.Equals(l_strUser, s_User, StringComparison.OrdinalIgnoreCase) || l_strPassword != s_Password)
                return Error(1, "Invalid user or password.");
            if (!s_Workgroups.Contains(l_strWorkgroup))
                return Error(1, "Unknown workgroup " + l_strWorkgroup + ".");

            string l_strToken = Guid.NewGuid().ToString("N");
            lock (s_Sessions) s_Sessions[l_strToken] = new[] { l_strUser, l_strWorkgroup };
            return new { error = Ok(), authorization = l_strToken, description = "", twofactorauth = "0", fcsuser = l_strUser, idpurl = "" };
        }

        /// <summary>A service signed in by its certificate: the service name's signature checked with the certificate's public key,
        /// the new session's token encrypted with it.</summary>
        static object LoginService(Dictionary<string, object> p_oReq)
        {
            string l_strSerial = p_oReq["serialnumber"] as string, l_strService = (string)p_oReq["servicename"], l_strWorkgroup = (string)p_oReq["workgroup"];
            X509Store l_oStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            l_oStore.Open(OpenFlags.ReadOnly);
            X509Certificate2 l_oCert = l_oStore.Certificates.Cast<X509Certificate2>().FirstOrDefault(c => string.Equals(c.SerialNumber, l_strSerial, StringComparison.OrdinalIgnoreCase));
            l_oStore.Close();
            if (l_oCert == null)
                return Error(1, "Unknown certificate " + l_strSerial + ".");
            RSACryptoServiceProvider l_oKey = (RSACryptoServiceProvider)l_oCert.PublicKey.Key;
            if (!l_oKey.VerifyData(Encoding.ASCII.GetBytes(l_strService), p_oReq["hashalgo"], Convert.FromBase64String((string)p_oReq["signedservicename"])))
                return Error(1, "The service name's signature does not match the certificate " + l_strSerial + ".");
            if (!s_Workgroups.Contains(l_strWorkgroup))
                return Error(1, "Unknown workgroup " + l_strWorkgroup + ".");

            string l_strToken = Guid.NewGuid().ToString("N");
            lock (s_Sessions) s_Sessions[l_strToken] = new[] { "SRVC_" + l_strService, l_strWorkgroup };
            return new { error = Ok(), cryptednewtoken = Convert.ToBase64String(l_oKey.Encrypt(Encoding.UTF8.GetBytes(l_strToken), false)) };
        }

        /// <summary>A batch taken: its job id, the batch's number, when it was taken and its transfers as posted.</summary>
        class Job
        {
            public string Id, Batch, Date;
            public List<Dictionary<string, object>> Transactions;
        }

        static object SendBatch(Dictionary<string, object> p_oReq)
        {
            object l_oList;
            List<Dictionary<string, object>> l_Transactions = p_oReq.TryGetValue("SXA", out l_oList) && l_oList is ArrayList
                ? ((ArrayList)l_oList).OfType<Dictionary<string, object>>().ToList() : new List<Dictionary<string, object>>();
            if (l_Transactions.Count == 0 || l_Transactions.Any(t => string.IsNullOrEmpty(Field(t, "TransactionReference"))))
                return Error(1, "The batch holds no transaction, or one without its reference.");
            Job l_oJob = new Job { Id = Guid.NewGuid().ToString("N"), Batch = p_oReq["batchTransactionNumber"] as string, Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Transactions = l_Transactions };
            lock (s_Jobs) s_Jobs[l_oJob.Id] = l_oJob;
            Console.WriteLine("Batch " + l_oJob.Batch + ": job " + l_oJob.Id + ", " + string.Join(", ", l_Transactions.Select(t => Field(t, "TransactionReference"))));
            return new { error = Ok(), idjob = l_oJob.Id };
        }

        /// <summary>The job's transactions, each generated into the bank's file, as the status the banking batch reads.</summary>
        static object FollowBatch(Dictionary<string, object> p_oReq)
        {
            Job l_oJob;
            string l_strId = p_oReq["batchTransactionNumber"] as string ?? "";
            lock (s_Jobs)
                if (!s_Jobs.TryGetValue(l_strId, out l_oJob))
                    return Error(1, "Unknown job " + l_strId + ".");
            var l_oState = new
            {
                file_list = new object[0],
                remittance_list = new object[0],
                trn_list = l_oJob.Transactions.Select((t, i) => new { idtrn = l_oJob.Id + "-" + (i + 1), reftrn = Field(t, "TransactionReference"), statustrn = "TrnGenerated", status_datetrn = l_oJob.Date, apperr = "" }).ToArray()
            };
            MemoryStream l_oFile = new MemoryStream();
            using (GZipStream l_oZip = new GZipStream(l_oFile, CompressionMode.Compress))
            {
                byte[] l_Data = Encoding.UTF8.GetBytes(s_Json.Serialize(l_oState));
                l_oZip.Write(l_Data, 0, l_Data.Length);
            }
            return new { error = Ok(), idjob = l_oJob.Id, file = Convert.ToBase64String(l_oFile.ToArray()), message = "" };
        }

        /// <summary>For each posted reference: whether a batch taken held it, and the jobs that did.</summary>
        static object CheckTrnRef(Dictionary<string, object> p_oReq)
        {
            object l_oList;
            List<string> l_References = (p_oReq.TryGetValue("SXA", out l_oList) && l_oList is ArrayList ? (ArrayList)l_oList : new ArrayList())
                .OfType<Dictionary<string, object>>().Select(t => Field(t, "TrnNumber")).ToList();
            List<Job> l_Jobs;
            lock (s_Jobs) l_Jobs = s_Jobs.Values.ToList();
            return new
            {
                Error = Ok(),
                TransactionReferenceList = l_References.Select(r =>
                {
                    var l_Taken = l_Jobs.SelectMany(j => j.Transactions.Where(t => Field(t, "TransactionReference") == r).Select(t => new
                    {
                        IdJob = j.Id,
                        CreditorAcctId = Field(t, "CreditorAcctId"),
                        DebtorAcctId = Field(t, "DebtorAcctId"),
                        TransactionAmount = Field(t, "TransactionAmount"),
                        TransactionExecutionDate = Field(t, "TransactionExecutionDate"),
                        TransactionStatus = "TrnGenerated",
                        TransactionTransfertCurrency = Field(t, "TransactionTransfertCurrency"),
                        TransactionType = Field(t, "TransactionType")
                    })).ToArray();
                    return new { TransactionFound = l_Taken.Length > 0, TransactionList = l_Taken, TransactionReference = r };
                }).ToArray()
            };
        }

        static string Field(Dictionary<string, object> p_oItem, string p_strName)
        {
            object l_oValue;
            return p_oItem.TryGetValue(p_strName, out l_oValue) ? l_oValue as string : null;
        }
    }
}
