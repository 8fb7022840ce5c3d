using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using System.Net;
using System.Net.Cache;
using System.Net.Security;
using System.Text;
using System.Configuration;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using System.Threading;
using System.Drawing.Printing;
using System.Reflection;

namespace Sage.fcs.client
{
   //
   //Internal classes
   //
   internal class SageFcsClientRequestBuilder
   {
      //Certificate object uses to sign message
      static X509Certificate2 m_CertCryptConn = null;
      /// <summary>
      /// Counts synchronous work posts in flight across every builder instance, since the field is
      /// static. WorkExec and GenericWorkExec use the synchronous endpoint only while it is below
      /// 20. They raise it with Interlocked before the call and lower it in a finally block, so a
      /// request that throws still releases its slot.
      /// </summary>
      static int m_iApifmtNbrSyncRun = 0;
      /// <summary>
      /// User names that UserList drops from its result. Contains does an exact, case-sensitive
      /// match on the whole name. DoLoginService builds its token user as "SRVC_" plus the service
      /// name, the same prefix every entry here carries.
      /// </summary>
      static string[] m_SrvcUser = {
                                       "SRVC_XRTCOM",
                                       "SRVC_XRTSIGN",
                                       "SRVC_SRA",
                                       "SRVC_RAPI",
                                       "SRVC_P5CWEB",
                                       "SRVC_P5COM",
                                       "SRVC_P5CAUT"
                                       , "SRVC_XSMONITOR"
                                       , "SRVC_BCPCOMM"
                                       , "SRVC_COMSIGNAPI"
                                       , "SRVC_SXA"
                                       , "SRVC_SXT"
                                   };

      //Configuration tools
      Tools m_oTools = new Tools();

      //Json serializer
      JavaScriptSerializer m_oJsonSerializer = new JavaScriptSerializer();

      //serial number authentification certificate
      string m_strSerialNumber = "";

      //list to store apifmt work data
      Dictionary<String, Internal.ApifmtWorkDataRep> m_ApifmtWorkData = new Dictionary<string, Internal.ApifmtWorkDataRep>();

      //sage fcs client error
      static Dictionary<uint, string> m_SageFcsClientError = new Dictionary<uint, string>();

      //builder constructor
      public SageFcsClientRequestBuilder()
      {
         // The table is static, so only the first builder constructed fills it. The Count test
         // stops later constructors from calling Add with keys that already exist, which would
         // throw ArgumentException. SendRequest reads these four entries by key when an HTTP error
         // reply carries one of the matching status codes.
         if(m_SageFcsClientError.Count == 0)
         {
            // Each key is the numeric code handed to SageFcsClientException together with the
            // status text. The same literals appear in SendRequest's catch block, so any change to
            // a key must be made in both places or the dictionary lookup there throws
            // KeyNotFoundException.
            m_SageFcsClientError.Add(3221226496, "400 Bad Request");
            m_SageFcsClientError.Add(3221226499, "403 Forbidden");
            m_SageFcsClientError.Add(3221226500, "404 Not Found");
            m_SageFcsClientError.Add(3221226752, "500 Internal Server Error");
         }

         // Raises the serializer's JSON length limit from the library default of 2,097,152
         // characters to 5,120,000. The limit applies to both Serialize and Deserialize, so zipped
         // Base64 work files and large replies that use this shared serializer fit.
         m_oJsonSerializer.MaxJsonLength = 5120000;
      }

      //Token
      public Token Token { get; set; }

      //Get certificate
      private X509Certificate2 m_GetCert(String p_strSerialNumber, String p_strStoreLocation)
      {
         // Only the exact, case-sensitive text "LocalMachine" selects the machine store. Any other
         // value, including a misspelling, searches the CurrentUser store. In both cases only the
         // personal ("My") store is searched.
         X509Store l_Store = new X509Store(StoreName.My, (0 == String.Compare(p_strStoreLocation, "LocalMachine")) ? StoreLocation.LocalMachine : StoreLocation.CurrentUser); //list of certificate
         X509Certificate2 l_ret = null;

         // The store is opened read-only because the method only reads certificates from it.
         l_Store.Open(OpenFlags.ReadOnly);
         for (int i = 0; i < l_Store.Certificates.Count; ++i)
         {
            // The serial number comparison ignores case, so a configured value written in
            // lower-case hex still matches. The first match wins and ends the loop. When no
            // certificate matches, the method returns null and callers decide whether to try
            // another store or throw.
            if (0 == String.Compare(l_Store.Certificates[i].SerialNumber, p_strSerialNumber, true))
            {
               l_ret = l_Store.Certificates[i];
               break;
            }
         }

         // The store is closed before returning, and the certificate object taken from its
         // collection is still used by callers afterwards.
         l_Store.Close();
         return l_ret;
      }

      //Send request
      public string SendRequest(string p_strUrl, string p_strJsonData = "", Token p_otoken = null)
      {
         // A new WebClient is made for every call, so headers added for one request never carry
         // over to the next. UseDefaultCredentials makes the client answer authentication
         // challenges with the Windows identity of the running process.
         WebClient l_WebClient = new WebClient();
         l_WebClient.UseDefaultCredentials = true;

         //create a cache policy for this request only
         RequestCachePolicy l_policy = new RequestCachePolicy(RequestCacheLevel.CacheIfAvailable);
         l_WebClient.CachePolicy = l_policy;

         // Every call is an HTTP POST with a JSON content type. The body defaults to an empty
         // string, so endpoints that take no payload are still posted to with an empty body.
         try
         {
            //Post HTTP request
            l_WebClient.Headers[HttpRequestHeader.ContentType] = "application/json";
            //set SageAuth, SageUser, SageWkGrp or not ( in function of uri )
            if (p_otoken != null)
            {
               // Each header is added only when its token value holds non-whitespace text, so a
               // token with blank fields sends no header for them rather than an empty one.
               if (null != p_otoken.SageAuth && false == String.IsNullOrWhiteSpace(p_otoken.SageAuth))
               {
                  l_WebClient.Headers.Add("SageAuth", p_otoken.SageAuth);
               }
               if (null != p_otoken.SageUsr && false == String.IsNullOrWhiteSpace(p_otoken.SageUsr))
               {
                  l_WebClient.Headers.Add("SageUser", p_otoken.SageUsr);
               }
               if (null != p_otoken.SageWkGrp && false == string.IsNullOrWhiteSpace(p_otoken.SageWkGrp))
               {
                  l_WebClient.Headers.Add("SageWkGrp", p_otoken.SageWkGrp);
               }
            }

            // UTF-8 governs both how the request body is encoded and how the reply text is
            // decoded, so non-ASCII characters in names or descriptions come through intact.
            l_WebClient.Encoding = System.Text.Encoding.UTF8;

            // Returns the raw reply body, which every caller deserializes itself. A non-success
            // HTTP status surfaces as a WebException and lands in the catch below.
            return (l_WebClient.UploadString(p_strUrl, "POST", p_strJsonData));
         }
         catch (WebException p_err)
         {
            // Response is null when no HTTP reply was received, as with a refused connection, a
            // name lookup failure or a timeout. Those cases, and any status not mapped below, fall
            // through to the plain Exception at the end of this block.
            var resp = (HttpWebResponse)p_err.Response;
            if (null != resp)
            {
               // Four statuses are mapped to SageFcsClientException with the table text and its
               // numeric code: 400, 404, 403 and 500. For example, a 404 reply throws with the
               // message "404 Not Found" and code 3221226500.
               if (HttpStatusCode.BadRequest == resp.StatusCode)
               {
                  throw new SageFcsClientException(m_SageFcsClientError[3221226496], 3221226496);
               }

               if (HttpStatusCode.NotFound == resp.StatusCode)
               {
                  throw new SageFcsClientException(m_SageFcsClientError[3221226500], 3221226500);
               }

               if (HttpStatusCode.Forbidden == resp.StatusCode)
               {
                  throw new SageFcsClientException(m_SageFcsClientError[3221226499], 3221226499);
               }

               if (HttpStatusCode.InternalServerError == resp.StatusCode)
               {
                  throw new SageFcsClientException(m_SageFcsClientError[3221226752], 3221226752);
               }
            }

            // Any other failure, such as a 401 reply or a connection error, becomes a plain
            // Exception carrying only the WebException message, with no inner exception attached.
            throw new Exception(p_err.Message);
         }
         catch (Exception p_err)
         {
            throw p_err;
         }
      }

      //Tests si le token a était crée
      private void TokenChecking()
      {
         // Guards every call that needs a session, and throws before any network traffic is made.
         // In the code shown, Token is assigned by DoLoginService or set from outside through the
         // public property.
         if (null == this.Token)
         {
            throw new Exception("Please first connect with the DoLogin or DoLoginForm function to initialize a token!");
         }
      }

      //Convert hex string to byte array
      private byte[] HexStringToByteArray(string hex)
      {
         // Reads two hex characters per output byte, so "01FF" becomes {0x01, 0xFF}. With
         // odd-length input the last Substring runs past the end and throws
         // ArgumentOutOfRangeException. A non-hex character makes Convert.ToByte throw
         // FormatException.
         int NumberChars = hex.Length;
         byte[] bytes = new byte[NumberChars / 2];
         for (int i = 0; i < NumberChars; i += 2)
         {
            bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
         }

         return bytes;
      }

      //public sage fcs authentification function of entry path
      public Public.LoginRep DoLogin(string serverUrl, LoginReq p_oReq)
      {
         // Copies the caller's request into an internal request, so the caller's object keeps its
         // clear password when the copy's password is replaced by its encoded form below.
         LoginReqInt l_oReq = new LoginReqInt();

         // The mode enum is sent as its name text rather than its number.
         l_oReq.mode = p_oReq.mode.ToString();
         l_oReq.workgroup = p_oReq.workgroup;
         l_oReq.user = p_oReq.user;
         l_oReq.password = p_oReq.password;
         l_oReq.certificatebase64 = p_oReq.certificatebase64;
         l_oReq.challengerawbase64 = p_oReq.challengerawbase64;
         l_oReq.challengesignedhex = p_oReq.challengesignedhex;

         //recuperation de la cle publique pour le chiffrement
         string l_strResponse = SendRequest(serverUrl + "/getrsapublickeyforpwdcrypt");
         // The first round trip fetches the server's key with no body and no token headers. A
         // nonzero error aborts before the password is touched.
         Internal.PublicKeyRep l_oRep = m_oJsonSerializer.Deserialize<Internal.PublicKeyRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         // Chiffrement du mot de passe
         Byte[] l_bydClear = Encoding.UTF8.GetBytes(l_oReq.password);

         // When the server returns no key, the password is only Base64 of its UTF-8 bytes, and
         // pwdcryptype "B64" tells the server which decoding to apply. For example, "abc" is sent
         // as "YWJj".
         if (null == l_oRep.rsapublickey)
         {
            //B64
            l_oReq.password = Convert.ToBase64String(l_bydClear);
            l_oReq.pwdcryptype = "B64";
         }
         else
         {
            //RSA
            //construction de la cle
            using (RSACryptoServiceProvider l_byrsa = new RSACryptoServiceProvider())
            {
               // Construction de la cle publique à partir son modulus et de son exposant.
               l_byrsa.FromXmlString(string.Format(
                  "<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>",
                  Convert.ToBase64String(HexStringToByteArray(l_oRep.rsapublickey.modulus)),
                  Convert.ToBase64String(HexStringToByteArray(l_oRep.rsapublickey.exponent))));
               // The key loaded just above arrives as hex modulus and exponent, which are turned
               // into bytes and then Base64 because the RSAKeyValue XML format requires Base64.
               // Passing false selects PKCS#1 v1.5 padding. The UTF-8 password must therefore be
               // at most the key size minus 11 bytes, for example 245 bytes with a 2048-bit key,
               // or Encrypt throws CryptographicException.
               Byte[] l_bytDataCrypted = l_byrsa.Encrypt(l_bydClear, false);

               // The ciphertext is encoded twice. BitConverter gives dashed hex such as "AB-01",
               // the dashes are removed, and that ASCII hex text is Base64-encoded. For example,
               // bytes {0xAB, 0x01} become "AB01", which is sent as "QUIwMQ==".
               l_oReq.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(BitConverter.ToString(l_bytDataCrypted).Replace("-", "")));
            }

            // The type is set after the using block has disposed the key. The server uses it to
            // choose between the hex-then-RSA decoding and plain Base64.
            l_oReq.pwdcryptype = "RSA";
         }

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(l_oReq);
         // The second round trip posts the serialized request to /login without token headers,
         // because no session exists yet.
         l_strResponse = SendRequest(serverUrl + "/login", l_strData);

         Internal.LoginRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LoginRep>(l_strResponse);
         // A nonzero error throws with the server's description. On success only five fields of
         // the internal reply are copied into the public reply returned to the caller.
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.LoginRep l_oRepPub = new Public.LoginRep();
         l_oRepPub.authorization = l_oRepInt.authorization;
         l_oRepPub.description = l_oRepInt.description;
         l_oRepPub.twofactorauth = l_oRepInt.twofactorauth;
         l_oRepPub.fcsuser = l_oRepInt.fcsuser;
         l_oRepPub.idpurl = l_oRepInt.idpurl;

         return l_oRepPub;
      }


      //internal sage fcs authentification function of entry path
      internal Internal.LoginRep DoLoginForInternalUse(string serverUrl, LoginReqInt p_oReq)
      {
         //recuperation de la cle publique pour le chiffrement
         string l_strResponse = SendRequest(serverUrl + "/getrsapublickeyforpwdcrypt");
         // Same two-step flow as DoLogin, but it works directly on the caller's LoginReqInt. Its
         // password is replaced and pwdcryptype set, so passing the same object in again would
         // encode an already encoded password.
         Internal.PublicKeyRep l_oRep = m_oJsonSerializer.Deserialize<Internal.PublicKeyRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         // Chiffrement du mot de passe
         Byte[] l_bydClear = Encoding.UTF8.GetBytes(p_oReq.password);

         if (null == l_oRep.rsapublickey)
         {
            //B64
            p_oReq.password = Convert.ToBase64String(l_bydClear);
            p_oReq.pwdcryptype = "B64";
         }
         else
         {
            //RSA
            //construction de la cle
            using (RSACryptoServiceProvider l_byrsa = new RSACryptoServiceProvider())
            {
               // Construction de la cle publique à partir son modulus et de son exposant.
               l_byrsa.FromXmlString(string.Format(
                  "<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>",
                  Convert.ToBase64String(HexStringToByteArray(l_oRep.rsapublickey.modulus)),
                  Convert.ToBase64String(HexStringToByteArray(l_oRep.rsapublickey.exponent))));
               Byte[] l_bytDataCrypted = l_byrsa.Encrypt(l_bydClear, false);

               p_oReq.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(BitConverter.ToString(l_bytDataCrypted).Replace("-", "")));
            }

            p_oReq.pwdcryptype = "RSA";
         }

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);
         l_strResponse = SendRequest(serverUrl + "/login", l_strData);

         // The reply's error number is not checked here. The caller receives the internal reply as
         // deserialized, including its error field, and must test it itself.
         return m_oJsonSerializer.Deserialize<Internal.LoginRep>(l_strResponse);
      }

      //Public sage fcs function to get the workgroup list
      public Public.WorkgroupListRep WorkGroupList(string serverUrl)
      {
         // No TokenChecking and no token headers, so this can be called before any login. The
         // catch rewraps every failure, including a SageFcsClientException from SendRequest, into
         // a plain Exception with only the message, so the numeric code is lost to callers.
         try
         {
            string l_strResponse = SendRequest(serverUrl + "/workgroups");

            Internal.WorkgroupListRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.WorkgroupListRep>(l_strResponse);
            if (0 != l_oRepInt.error.number)
            {
               throw new Exception(l_oRepInt.error.description);
            }

            Public.WorkgroupListRep l_oRepPub = new Public.WorkgroupListRep();
            l_oRepPub.selectedworkgroup = l_oRepInt.selectedworkgroup;
            if (null != l_oRepInt.workgroups)
            {
               // The workgroups are copied into an object[] so the public reply exposes an untyped
               // array. A missing list stays null rather than becoming an empty array.
               object[] l_Array = new object[l_oRepInt.workgroups.Length];
               l_oRepInt.workgroups.CopyTo(l_Array, 0);
               l_oRepPub.workgroups = l_Array;
            }
            else
            {
               l_oRepPub.workgroups = null;
            }

            return l_oRepPub;
         }
         catch (Exception p_err)
         {
            throw new Exception(p_err.Message);
         }
      }

      //Public sage fcs authentification function for code and front indentification
      public Internal.SecretCodeRep InitSecretCode(string serverUrl)
      {
         TokenChecking();

         string l_strDataReq = "";

         // Posts an empty body with the token headers, and returns the internal reply type itself
         // rather than a public copy.
         string l_strResponse = SendRequest(serverUrl + "/initsecretcode", l_strDataReq, this.Token);

         Internal.SecretCodeRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.SecretCodeRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         return l_oRepInt;
      }

      //Public sage fcs verification code for /v1.0/pwdverif and front identification revised
      public Public.VerifCodeRep VerifCode(VerifCodeReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strDataReq = m_oJsonSerializer.Serialize(p_oReq);

         // The target URL comes from the getSCASServer_URL configuration value, not from a
         // parameter, so this call always goes to that configured server.
         string l_strResponse = SendRequest(m_oTools.getSCASServer_URL() + "/verifycode", l_strDataReq, this.Token);

         Internal.VerifCodeRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.VerifCodeRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.VerifCodeRep l_oRepPub = new Public.VerifCodeRep();
         // Only the valid flag of the internal reply reaches the caller.
         l_oRepPub.valid = l_oRepInt.valid;

         return l_oRepPub;
      }

      //Public sage fcs authentification function for /v1.0/functionrights
      //Public sage fcs authentification function for /v1.0/functionrightsbyuser
      //Public sage fcs authentification function for /v1.0/functionrightsbyprofile
      public Public.FunctionRightsRep FunctionRights(string serverUrl, FunctionRightsReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strResponse = "";
         String l_strData = "";
         // The level picks both the endpoint and the request shape. CURRENTUSER sends only the
         // function list, USER adds the code as the user name, and PROFILE adds the code as the
         // profile name. Any other level throws before a request is sent.
         if (FunctionRightsLevel.CURRENTUSER == p_oReq.level)
         {
            FunctionRightsReqInt l_oFunctionRightsReq = new FunctionRightsReqInt();
            l_oFunctionRightsReq.functions = p_oReq.functions;

            l_strData = m_oJsonSerializer.Serialize(l_oFunctionRightsReq);
            l_strResponse = SendRequest(serverUrl + "/functionrights", l_strData, this.Token);
         }
         else if (FunctionRightsLevel.USER == p_oReq.level)
         {
            FunctionRightsByUserReqInt l_oFunctionRightsByUserReq = new FunctionRightsByUserReqInt();
            l_oFunctionRightsByUserReq.functions = p_oReq.functions;
            l_oFunctionRightsByUserReq.user = p_oReq.code;

            l_strData = m_oJsonSerializer.Serialize(l_oFunctionRightsByUserReq);
            l_strResponse = SendRequest(serverUrl + "/functionrightsbyuser", l_strData, this.Token);
         }
         else if (FunctionRightsLevel.PROFILE == p_oReq.level)
         {
            FunctionRightsByProfileReqInt l_oFunctionRightsByProfileReq = new FunctionRightsByProfileReqInt();
            l_oFunctionRightsByProfileReq.functions = p_oReq.functions;
            l_oFunctionRightsByProfileReq.profile = p_oReq.code;

            l_strData = m_oJsonSerializer.Serialize(l_oFunctionRightsByProfileReq);
            l_strResponse = SendRequest(serverUrl + "/functionrightsbyprofile", l_strData, this.Token);
         }
         else
         {
            throw new Exception("FunctionRightsLevel with value (" + p_oReq.level + ") is unknown.");
         }

         // All three endpoints share one reply type, so a single deserialize and error check
         // serves every branch.
         Internal.FunctionRightsRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.FunctionRightsRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.FunctionRightsRep l_oRepPub = new Public.FunctionRightsRep();
         if (null != l_oRepInt.functions)
         {
            // The functions list is copied element by element into an object[] for the public
            // reply, and a null list stays null.
            object[] l_Array = new object[l_oRepInt.functions.Count];
            l_oRepInt.functions.ToArray().CopyTo(l_Array, 0);
            l_oRepPub.functions = l_Array;
         }
         else
         {
            l_oRepPub.functions = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function for /v1.0/productrights
      //Public sage fcs authentification function for /v1.0/productrightsbyuser
      public Public.ProductRightsRep ProductRights(string serverUrl, ProductRightsReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strResponse = "";
         String l_strData = "";
         // Only CURRENTUSER and USER levels are handled here. Any other value throws before a
         // request is sent.
         if (ProductRightsLevel.CURRENTUSER == p_oReq.level)
         {
            ProductRightsReqInt l_oProductRightsReq = new ProductRightsReqInt();
            // The product rights enum is sent as its integer value in text form, so an enum member
            // with value 3 is sent as "3".
            l_oProductRightsReq.productrightsid = ((int)p_oReq.productrightsid).ToString();

            l_strData = m_oJsonSerializer.Serialize(l_oProductRightsReq);
            l_strResponse = SendRequest(serverUrl + "/productrights", l_strData, this.Token);
         }
         else if (ProductRightsLevel.USER == p_oReq.level)
         {
            ProductRightsByUserReqInt l_oProductRightsByUserReq = new ProductRightsByUserReqInt();
            l_oProductRightsByUserReq.user = p_oReq.code;
            l_oProductRightsByUserReq.productrightsid = ((int)p_oReq.productrightsid).ToString();

            l_strData = m_oJsonSerializer.Serialize(l_oProductRightsByUserReq);
            l_strResponse = SendRequest(serverUrl + "/productrightsbyuser", l_strData, this.Token);
         }
         else
         {
            throw new Exception("ProductRights with value (" + p_oReq.level + ") is unknown.");
         }

         Internal.ProductRightsRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.ProductRightsRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.ProductRightsRep l_oRepPub = new Public.ProductRightsRep();
         if (null != l_oRepInt.functions)
         {
            object[] l_Array = new object[l_oRepInt.functions.Count];
            l_oRepInt.functions.ToArray().CopyTo(l_Array, 0);
            l_oRepPub.functions = l_Array;
         }
         else
         {
            l_oRepPub.functions = null;
         }

         return l_oRepPub;
      }

      //Internal sage fcs authentification function for /v1.0/chgpwdexporbyrule
      public Internal.PasswordRep PasswordUpdatingByRule(string serverUrl, PasswordReq p_oReq)
      {
         // Both passwords are replaced in the caller's own request by Base64 of their UTF-8 bytes.
         // Reusing that object for a second call would encode them again.
         TokenChecking();

         //password b64 encoding
         Byte[] passwordBytes = Encoding.UTF8.GetBytes(p_oReq.old_password);
         p_oReq.old_password = Convert.ToBase64String(passwordBytes);

         passwordBytes = Encoding.UTF8.GetBytes(p_oReq.new_password);
         p_oReq.new_password = Convert.ToBase64String(passwordBytes);

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         string l_strResponse = SendRequest(serverUrl + "/chgpwdexporbyrule", l_strData, this.Token);

         // The internal reply is returned without checking its error number, so the caller must
         // inspect it.
         return m_oJsonSerializer.Deserialize<Internal.PasswordRep>(l_strResponse);
      }

      //Public sage fcs authentification function for /v1.0/chgpwdexporbyaction
      public void PasswordUpdatingByActionForm()
      {
         // A token is needed because its workgroup and user are handed to the form, together with
         // this builder instance.
         TokenChecking();

         //Lancement de la boite de dialogue.
         SageFcsClientPasswordForm l_oPasswordForm = new SageFcsClientPasswordForm(this.Token.SageWkGrp, this.Token.SageUsr, this, true)
         {
            StartPosition = FormStartPosition.CenterParent,
            TopMost = true,
         };
         // ShowDialog blocks until the form closes. Passing null gives the dialog no owner window,
         // and TopMost keeps it above other windows.
         l_oPasswordForm.ShowDialog(null);
      }

      //Public sage fcs authentification function for /v1.0/chgpwdexporbyaction
      public void PasswordUpdatingByAction(PasswordReqByAction p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         // The target URL comes from the getSCPSServer_URL configuration value, not from a
         // parameter. A failure message carries both the server's description and its error
         // number.
         string l_strResponse = SendRequest(m_oTools.getSCPSServer_URL() + "/Rights/userchangepassword", l_strData, this.Token);

         Internal.PasswordByActionRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.PasswordByActionRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception("Password module : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
         }
      }

      //Public sage fcs authentification function for getting license
      public Public.LicenseListRep LicenseList(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";
         // Posts an empty body with the token headers and reads back two independent lists,
         // products and licenses.
         string l_strResponse = SendRequest(serverUrl + "/Environment/licenselist", l_strData, this.Token);

         Internal.LicenseListRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseListRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception("License module: " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
         }

         // Each list is copied into its own object[] for the public reply, and a missing list
         // stays null instead of becoming empty.
         Public.LicenseListRep l_oRepPub = new Public.LicenseListRep();
         if (null != l_oRepInt.products)
         {
            object[] l_ArrayToto = new object[l_oRepInt.products.Count];
            l_oRepInt.products.ToArray().CopyTo(l_ArrayToto, 0);
            l_oRepPub.products = l_ArrayToto;
         }
         else
         {
            l_oRepPub.products = null;
         }
         if (null != l_oRepInt.licenses)
         {
            object[] l_ArrayTata = new object[l_oRepInt.licenses.Count];
            l_oRepInt.licenses.ToArray().CopyTo(l_ArrayTata, 0);
            l_oRepPub.licenses = l_ArrayTata;
         }
         else
         {
            l_oRepPub.licenses = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function for getting license
      public Public.LicenseListRep DefaultLicenseList(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";
         // Same request and reply shape as LicenseList but against the default-license endpoint.
         // LicenseProductChecking falls back to this list when the tenant list has no entry for
         // the product.
         string l_strResponse = SendRequest(serverUrl + "/Environment/defaultlicenselist", l_strData, this.Token);

         Internal.LicenseListRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseListRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception("Default License module: " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
         }

         Public.LicenseListRep l_oRepPub = new Public.LicenseListRep();
         if (null != l_oRepInt.products)
         {
            object[] l_ArrayToto = new object[l_oRepInt.products.Count];
            l_oRepInt.products.ToArray().CopyTo(l_ArrayToto, 0);
            l_oRepPub.products = l_ArrayToto;
         }
         else
         {
            l_oRepPub.products = null;
         }
         if (null != l_oRepInt.licenses)
         {
            object[] l_ArrayTata = new object[l_oRepInt.licenses.Count];
            l_oRepInt.licenses.ToArray().CopyTo(l_ArrayTata, 0);
            l_oRepPub.licenses = l_ArrayTata;
         }
         else
         {
            l_oRepPub.licenses = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function for getting license details
      public Public.LicenseDetailsRep LicenseDetails(string serverUrl, LicenseDetailsReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         // Sends the caller's request as is and returns only the features list, copied into an
         // object[] or left null.
         string l_strResponse = SendRequest(serverUrl + "/Environment/licensedetails", l_strData, this.Token);

         Internal.LicenseDetailsRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseDetailsRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception("License module : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
         }

         Public.LicenseDetailsRep l_oRepPub = new Public.LicenseDetailsRep();
         if (null != l_oRepInt.features)
         {
            object[] l_Array = new object[l_oRepInt.features.Count];
            l_oRepInt.features.ToArray().CopyTo(l_Array, 0);
            l_oRepPub.features = l_Array;
         }
         else
         {
            l_oRepPub.features = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function for getting license details
      public Public.LicenseDetailsRep DefaultLicenseDetails(string serverUrl, LicenseDetailsReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         // Same as LicenseDetails but for the default-license endpoint, with its own error message
         // prefix.
         string l_strResponse = SendRequest(serverUrl + "/Environment/defaultlicensedetails", l_strData, this.Token);

         Internal.LicenseDetailsRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseDetailsRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception("Default license module : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
         }

         Public.LicenseDetailsRep l_oRepPub = new Public.LicenseDetailsRep();
         if (null != l_oRepInt.features)
         {
            object[] l_Array = new object[l_oRepInt.features.Count];
            l_oRepInt.features.ToArray().CopyTo(l_Array, 0);
            l_oRepPub.features = l_Array;
         }
         else
         {
            l_oRepPub.features = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function for getting license
      public bool LicenseProductChecking(LicenseProductID p_strProduct, ref bool p_blnFindTenantLic, ref bool p_blnFindDefaultLic)
      {
         // Returns true only when the first license found for the product has an end date other
         // than "", "BAD" or "EXPIRED". The ref flags are reset first, then report which list held
         // the match. For example, a tenant license with end date "EXPIRED" returns false with the
         // tenant flag set, and the default list is never fetched.
         bool l_blnRet = false;

         p_blnFindTenantLic = false;
         p_blnFindDefaultLic = false;

         // The tenant list is fetched from the configured server, cast to object[] and then to
         // License. Products are matched by comparing the text of the two enum values, and the
         // first match ends the loop.
         foreach (Public.License l_license in ((object[])LicenseList(m_oTools.getSCPSServer_URL()).licenses).Cast<Public.License>().ToArray())
         {
            if (l_license.product.ToString() == p_strProduct.ToString())
            {
               if (l_license.enddate == "" ||
                         l_license.enddate == "BAD" ||
                         l_license.enddate == "EXPIRED")
               {
                  l_blnRet = false;
               }
               else
               {
                  l_blnRet = true;
               }

               p_blnFindTenantLic = true;
               break;
            }
         }

         // The default list is consulted only when the tenant list had no license for the product,
         // and it uses the same end-date rule.
         if (!p_blnFindTenantLic)
         {
            foreach (Public.License l_license in ((object[])DefaultLicenseList(m_oTools.getSCPSServer_URL()).licenses).Cast<Public.License>().ToArray())
            {
               if (l_license.product.ToString() == p_strProduct.ToString())
               {
                  if (l_license.enddate == "" || l_license.enddate == "BAD" || l_license.enddate == "EXPIRED")
                  {
                     l_blnRet = false;
                  }
                  else
                  {
                     l_blnRet = true;
                  }

                  p_blnFindDefaultLic = true;
                  break;
               }
            }
         }

         return l_blnRet;
      }

      //Public sage fcs authentification function for creating license
      public Public.LicenseCreateRep LicenseCreate(string serverUrl, LicenseCreateReq p_oReq)
      {
         // TokenChecking sits inside the try block, so a missing token also shows the error
         // message box and is rewrapped. Every failure shows a modal box first and then throws
         // with the combined message.
         try
         {
            TokenChecking();

            //Serialisation de la requete.
            String l_strData = m_oJsonSerializer.Serialize(p_oReq);

            string l_strResponse = SendRequest(serverUrl + "/Environment/licensecreate", l_strData, this.Token);

            Internal.LicenseCreateRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);
            if (0 != l_oRepInt.error.number)
            {
               throw new Exception("License creation : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
            }

            Public.LicenseCreateRep lCreateRep = new Public.LicenseCreateRep();
            lCreateRep.enddate = l_oRepInt.enddate;

            return lCreateRep;
         }
         catch (Exception p_err)
         {
            m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The creation of the license failed !", "License creation");

            throw new Exception("License creation : " + p_err.Message + " - The creation of the license failed");
         }
      }

      //Public sage fcs authentification function for updating license
      public Public.LicenseCreateRep LicenseUpdate(string serverUrl, LicenseCreateReq p_oReq)
      {
         Internal.LicenseCreateRep l_oRepInt = null;

         // TokenChecking sits inside the try block, so a missing token also leads to the message
         // box and the wrapped "License update module" exception.
         try
         {
            TokenChecking();

            //Serialisation de la requete.
            String l_strData = m_oJsonSerializer.Serialize(p_oReq);

            string l_strResponse = SendRequest(serverUrl + "/Environment/licenseupdate", l_strData, this.Token);

            l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);
            if (0 != l_oRepInt.error.number)
            {
               m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The license update failed !", "License update");

               throw new Exception("License update module : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
            }

            Public.LicenseCreateRep lCreateRep = new Public.LicenseCreateRep();
            lCreateRep.enddate = l_oRepInt.enddate;

            return lCreateRep;
         }
         catch (Exception p_err)
         {
            m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The license update failed !", "License update");

            throw new Exception("License update module : " + p_err.Message + " - The license update failed");
         }
      }

      //Public sage fcs authentification function for creating license
      public Public.LicenseCreateRep DefaultLicenseCreate(string serverUrl, LicenseCreateReq p_oReq)
      {
         // Same flow as LicenseCreate but for the default-license endpoint, with its own box text
         // and message prefix.
         try
         {
            TokenChecking();

            //Serialisation de la requete.
            String l_strData = m_oJsonSerializer.Serialize(p_oReq);

            string l_strResponse = SendRequest(serverUrl + "/Environment/defaultlicensecreate", l_strData, this.Token);

            Internal.LicenseCreateRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);
            if (0 != l_oRepInt.error.number)
            {
               throw new Exception("Default license creation : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
            }

            Public.LicenseCreateRep lCreateRep = new Public.LicenseCreateRep();
            lCreateRep.enddate = l_oRepInt.enddate;

            return lCreateRep;
         }
         catch (Exception p_err)
         {
            m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The creation of the default license failed !", "Default license creation");

            throw new Exception("Default license creation : " + p_err.Message + " - The creation of the default license failed");
         }
      }

      //Public sage fcs authentification function for updating license
      public Public.LicenseCreateRep DefaultLicenseUpdate(string serverUrl, LicenseCreateReq p_oReq)
      {
         Internal.LicenseCreateRep l_oRepInt = null;

         // Same flow as LicenseUpdate but for the default-license endpoint, with its own box text
         // and message prefix.
         try
         {
            TokenChecking();

            //Serialisation de la requete.
            String l_strData = m_oJsonSerializer.Serialize(p_oReq);

            string l_strResponse = SendRequest(serverUrl + "/Environment/defaultlicenseupdate", l_strData, this.Token);

            l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);
            if (0 != l_oRepInt.error.number)
            {
               m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The default license update failed !", "Default license update");

               throw new Exception("Default license update module : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
            }

            Public.LicenseCreateRep lCreateRep = new Public.LicenseCreateRep();
            lCreateRep.enddate = l_oRepInt.enddate;

            return lCreateRep;
         }
         catch (Exception p_err)
         {
            m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The default license update failed !", "Default license update");

            throw new Exception("Default license update module : " + p_err.Message + " - The default license update failed");
         }
      }

      //Cette fonction doit etre appelée par un formulaire client pour mettre à jour la license FCS
      public void LicenseCreateForm()
      {
         TokenChecking();

         // The form receives this builder and an empty string. CenterParent and TopMost position
         // the dialog over the caller.
         SageFcsClientLicenseCreateForm l_oLicenseCreateForm = new SageFcsClientLicenseCreateForm(this, "")
         {
            StartPosition = FormStartPosition.CenterParent,
            TopMost = true,
         };

         // Only a Cancel result is turned into an exception. Any other dialog result returns
         // normally.
         if (l_oLicenseCreateForm.ShowDialog() == DialogResult.Cancel)
         {
            throw new Exception("Invalid license.");
         }
      }

      //Cette fonction permet de réaliser la migration de license partner vers endpoint
      public void LicenseMigrate(string serverUrl, LisenceMigrateReq p_oReq)
      {
         TokenChecking();

         bool l_blnFindTenantLicense = false;
         bool l_blnFindDefaultLicense = false;

         // A default license is created only when the product check fails and no default license
         // was found. So a tenant license that is present but invalid still leads to creation,
         // while any default license, valid or not, prevents it. A valid tenant license also skips
         // creation.
         if (!LicenseProductChecking(p_oReq.product, ref l_blnFindTenantLicense, ref l_blnFindDefaultLicense) && !l_blnFindDefaultLicense)
         {
            //store tenant license
            LicenseCreateReq l_oReq = new LicenseCreateReq();
            l_oReq.product = p_oReq.product.ToString();
            l_oReq.customer = p_oReq.customername;
            // The short serial number from the migration request becomes the key of the new
            // license.
            l_oReq.key = p_oReq.shortserialnumber;

            //Serialisation de la requete.
            String l_strData = m_oJsonSerializer.Serialize(l_oReq);

            // Posts straight to the default-license creation endpoint instead of calling
            // DefaultLicenseCreate, so a failure here shows no message box.
            string l_strResponse = SendRequest(serverUrl + "/Environment/defaultlicensecreate", l_strData, this.Token);

            Internal.LicenseCreateRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);
            if (0 != l_oRepInt.error.number)
            {
               throw new Exception("License creation from license migration : " + l_oRepInt.error.description + " - N° " + l_oRepInt.error.number);
            }
         }
      }

      //Sage fcs authentification function for getting transco tables list
      public Public.TranscoTableListRep TranscoTableList(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";
         // Posts an empty body with token headers; the table list is copied into an object[] or
         // left null.
         string l_strResponse = SendRequest(serverUrl + "/Transco/tablelist", l_strData, this.Token);

         Internal.TranscoTableListRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.TranscoTableListRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.TranscoTableListRep l_oRepPub = new Public.TranscoTableListRep();
         if (null != l_oRepInt.tables)
         {
            object[] l_Array = new object[l_oRepInt.tables.Count];
            l_oRepInt.tables.ToArray().CopyTo(l_Array, 0);
            l_oRepPub.tables = l_Array;
         }
         else
         {
            l_oRepPub.tables = null;
         }

         return l_oRepPub;
      }

      //Sage fcs authentification function for getting profile list
      public Public.ProfileListRep ProfileList(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";
         // Posts an empty body with token headers; the profiles array is copied into an object[],
         // and a missing array gives a null profiles field.
         string l_strResponse = SendRequest(serverUrl + "/Rights/profilelist", l_strData, this.Token);

         Internal.ProfileListRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.ProfileListRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.ProfileListRep l_oRepPub = new Public.ProfileListRep();
         if (null != l_oRepInt.profiles)
         {
            if (null != l_oRepInt.profiles)
            {
               object[] l_Array = new object[l_oRepInt.profiles.Length];
               l_oRepInt.profiles.ToArray().CopyTo(l_Array, 0);
               l_oRepPub.profiles = l_Array;
            }
            else
            {
               l_oRepPub.profiles = null;
            }
         }
         else
         {
            l_oRepPub.profiles = null;
         }

         return l_oRepPub;
      }

      //Sage fcs authentification function to refresh token
      public void RefreshToken(string serverUrl)
      {
         TokenChecking();

         RefreshTokenReq l_oReq = new RefreshTokenReq();

         // The certificate source depends on the configuration flag. Either the factory creates
         // one and stores it through the ref argument into the static field, or one is looked up
         // by the configured serial number.
         if (true == m_oTools.getAutoGenerateCertificate())
         {
            FcsEncryptionCertificateFactory l_AutomaticGenCert = new FcsEncryptionCertificateFactory();
            if (false == l_AutomaticGenCert.Create(ref m_CertCryptConn))
            {
               throw new Exception("The certificate automatic generation failed.");
            }

            if (null == m_CertCryptConn)
            {
               throw new Exception("Certificate not genereted.");
            }
         }
         else
         {
            // The serial number is reread from configuration on every call and stored in the
            // instance field. An empty value throws before any store is searched.
            m_strSerialNumber = m_oTools.getSerialNumber(); //certificate serial number
            if (true == String.IsNullOrEmpty(m_strSerialNumber))
            {
               throw new Exception("The SerialNumber entry in Sage.fcs.client.dll.config file is empty or absent");
            }

            // The store lookup runs only when no certificate is cached in the static field yet.
            // Once any builder has cached one, later calls reuse it even if the configured serial
            // number changes.
            if (false == string.IsNullOrWhiteSpace(m_strSerialNumber) && null == m_CertCryptConn)
            {
               m_CertCryptConn = m_GetCert(m_strSerialNumber, "CurrentUser");
               if (null == m_CertCryptConn)
               {
                  m_CertCryptConn = m_GetCert(m_strSerialNumber, "LocalMachine");
               }
            }

            if (null == m_CertCryptConn)
            {
               throw new Exception("Certificate not found.");
            }
         }

         if (null == m_CertCryptConn)
         {
            throw new Exception("Certificate not found.");
         }

         // Requires a certificate whose private key is available and can be cast to
         // RSACryptoServiceProvider. The same key object both signs the current token and decrypts
         // the new one below.
         RSACryptoServiceProvider l_key = (RSACryptoServiceProvider)m_CertCryptConn.PrivateKey;
         ASCIIEncoding l_enc = new ASCIIEncoding();
         // The current auth value is encoded as ASCII, so any non-ASCII character becomes '?'
         // before hashing. Its SHA-256 hash is then signed with the private key, and the server
         // can check the signature against the certificate named by the serial number sent
         // alongside.
         byte[] l_data = l_enc.GetBytes(this.Token.SageAuth);
         byte[] l_SignedHash;
         SHA256Managed rfc5656 = new SHA256Managed();
         byte[] l_HashValue = rfc5656.ComputeHash(l_data);
         // SignHash takes the hash algorithm as an OID, which MapNameToOID supplies for "SHA256".
         l_SignedHash = l_key.SignHash(l_HashValue, CryptoConfig.MapNameToOID("SHA256"));

         l_oReq.serialnumber = m_CertCryptConn.SerialNumber;
         l_oReq.hashalgo = "SHA256";
         l_oReq.signedtoken = Convert.ToBase64String(l_SignedHash);

         //Serialisation de la requete.
         String l_strReqData = m_oJsonSerializer.Serialize(l_oReq);

         // Posted with the current token headers, so the session being refreshed is identified by
         // the old auth value.
         string l_strRepData = SendRequest(serverUrl + "/refreshtoken", l_strReqData, this.Token);

         Internal.RefreshTokenRep l_reponse = m_oJsonSerializer.Deserialize<Internal.RefreshTokenRep>(l_strRepData);
         if (0 != l_reponse.error.number)
         {
            throw new Exception(l_reponse.error.description);
         }

         //Encrypted Token decryption
         byte[] fromHexstringBytes;
         // The new token comes back as Base64 of data RSA-encrypted to the certificate's public
         // key, and false selects PKCS#1 v1.5 padding. Only the auth value is replaced; the
         // token's user and workgroup stay as they were.
         fromHexstringBytes = Convert.FromBase64String(l_reponse.cryptednewtoken);
         byte[] l_PlainText = l_key.Decrypt(fromHexstringBytes, false);
         this.Token.SageAuth = Encoding.UTF8.GetString(l_PlainText);
      }

      //Vérifie si la session est toujours valide
      public void CheckSession(string serverUrl)
      {
         TokenChecking();

         // The reply body is discarded. Only an HTTP error, thrown by SendRequest, signals that
         // the session is not valid.
         SendRequest(serverUrl + "/verifywebsession", "", this.Token);
      }

      //Checking if an user exists and if the password is valid
      public void CheckUser(string serverUrl, CheckUserReq p_oDataReq)
      {
         String l_strRetour = "";

         TokenChecking();

         CheckUserReqInt l_oReq = new CheckUserReqInt();
         l_oReq.user = p_oDataReq.user;
         l_oReq.password = p_oDataReq.password;
         l_oReq.ctrlpwd = p_oDataReq.ctrlpwd;
         // The password is encoded only when ctrlpwd is true. Otherwise it is sent exactly as
         // given, and pwdcryptype stays unset.
         if (true == p_oDataReq.ctrlpwd)
         {
            // The key is fetched without token headers, and the encoding then follows the same B64
            // or RSA rules as DoLogin.
            l_strRetour = SendRequest(serverUrl + "/getrsapublickeyforpwdcrypt");
            Internal.PublicKeyRep l_oRep = m_oJsonSerializer.Deserialize<Internal.PublicKeyRep>(l_strRetour);
            if (0 != l_oRep.error.number)
            {
               throw new Exception(l_oRep.error.description);
            }

            // Chiffrement du mot de passe
            Byte[] l_bydClear = Encoding.UTF8.GetBytes(l_oReq.password);

            if (null == l_oRep.rsapublickey)
            {
               //B64
               l_oReq.password = Convert.ToBase64String(l_bydClear);
               l_oReq.pwdcryptype = "B64";
            }
            else
            {
               //RSA
               //construction de la cle
               using (RSACryptoServiceProvider l_byrsa = new RSACryptoServiceProvider())
               {
                  // Construction de la cle publique à partir son modulus et de son exposant.
                  l_byrsa.FromXmlString(string.Format(
                     "<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>",
                     Convert.ToBase64String(HexStringToByteArray(l_oRep.rsapublickey.modulus)),
                     Convert.ToBase64String(HexStringToByteArray(l_oRep.rsapublickey.exponent))));
                  Byte[] l_bytDataCrypted = l_byrsa.Encrypt(l_bydClear, false);

                  l_oReq.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(BitConverter.ToString(l_bytDataCrypted).Replace("-", "")));
               }

               l_oReq.pwdcryptype = "RSA";
            }
         }

         //Serialisation de la requete.
         String l_strReqData = m_oJsonSerializer.Serialize(l_oReq);
         // The check itself is posted with the token headers. Success returns nothing, and any
         // server error number throws with its description.
         l_strRetour = SendRequest(serverUrl + "/checkuser", l_strReqData, this.Token);

         Internal.CheckUserRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.CheckUserRep>(l_strRetour);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }
      }

      //Clos la session utilisateur côté serveur
      public void Disconnect(string serverUrl)
      {
         TokenChecking();

         // The reply is ignored, and Token is not cleared here, so TokenChecking still passes
         // after a disconnect.
         SendRequest(serverUrl + "/disconnect", //url
                     "",  //data
                     this.Token); //token

      }

      //Authenticate a process with its name
      public void DoLoginService(string serverUrl, DoLoginServiceReq p_oReq)
      {
         // No TokenChecking here. This call creates a session for a named service, and any Token
         // already set only supplies headers for the request.
         DoLoginServiceReqInt l_oDoLoginServiceReq = new DoLoginServiceReqInt();
         if (true == m_oTools.getAutoGenerateCertificate())
         {
            FcsEncryptionCertificateFactory l_AutomaticGenCert = new FcsEncryptionCertificateFactory();
            if (false == l_AutomaticGenCert.Create(ref m_CertCryptConn))
            {
               throw new Exception("The certificate automatic generation failed.");
            }

            if (null == m_CertCryptConn)
            {
               throw new Exception("Certificate not genereted.");
            }
         }
         else
         {
            m_strSerialNumber = m_oTools.getSerialNumber(); //certificate serial number
            if (true == String.IsNullOrEmpty(m_strSerialNumber))
            {
               throw new Exception("The SerialNumber entry in Sage.fcs.client.dll.config file is empty or absent");
            }

            if (false == string.IsNullOrWhiteSpace(m_strSerialNumber) && null == m_CertCryptConn)
            {
               m_CertCryptConn = m_GetCert(m_strSerialNumber, "CurrentUser");
               if (null == m_CertCryptConn)
               {
                  m_CertCryptConn = m_GetCert(m_strSerialNumber, "LocalMachine");
               }
            }

            if (null == m_CertCryptConn)
            {
               throw new Exception("Certificate not found.");
            }
         }

         if (null == m_CertCryptConn)
         {
            throw new Exception("Certificate not found.");
         }

         RSACryptoServiceProvider l_key = (RSACryptoServiceProvider)m_CertCryptConn.PrivateKey;
         ASCIIEncoding l_enc = new ASCIIEncoding();
         // The service name enum is turned into its text, encoded as ASCII, hashed with SHA-256
         // and signed. The server receives both the plain name and its signature, together with
         // the certificate serial number.
         byte[] l_data = l_enc.GetBytes(p_oReq.servicename.ToString());
         byte[] l_SignedHash;
         SHA256Managed rfc5656 = new SHA256Managed();
         byte[] l_HashValue = rfc5656.ComputeHash(l_data);
         l_SignedHash = l_key.SignHash(l_HashValue, CryptoConfig.MapNameToOID("SHA256"));

         l_oDoLoginServiceReq.serialnumber = m_CertCryptConn.SerialNumber;
         l_oDoLoginServiceReq.hashalgo = "SHA256";
         l_oDoLoginServiceReq.signedservicename = Convert.ToBase64String(l_SignedHash);
         l_oDoLoginServiceReq.servicename = p_oReq.servicename.ToString();
         l_oDoLoginServiceReq.workgroup = p_oReq.workgroup;

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(l_oDoLoginServiceReq);

         // This.Token may still be null on a first service login, in which case SendRequest adds
         // no token headers.
         String l_strResponse = SendRequest(serverUrl + "/loginsrvc", l_strData, this.Token);

         Internal.DoLoginServiceRep l_oRep = m_oJsonSerializer.Deserialize<Internal.DoLoginServiceRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         //Encrypted Token decryption
         byte[] fromHexstringBytes;
         // The new token is decrypted with the same private key that signed the request, using
         // PKCS#1 v1.5 padding.
         fromHexstringBytes = Convert.FromBase64String(l_oRep.cryptednewtoken);
         byte[] l_PlainText = l_key.Decrypt(fromHexstringBytes, false);

         //Shild Token
         Token l_ShieldToken = new Token();
         // The old Token is replaced by a new object. Its auth comes from the decrypted payload,
         // its user is "SRVC_" plus the service name, and its workgroup comes from the request.
         // For example, a service named ABC gets the user name SRVC_ABC.
         l_ShieldToken.SageAuth = Encoding.UTF8.GetString(l_PlainText);
         l_ShieldToken.SageUsr = "SRVC_" + p_oReq.servicename.ToString();
         l_ShieldToken.SageWkGrp = p_oReq.workgroup;

         //Save new token
         this.Token = l_ShieldToken;
      }

      //Public sage fcs authentification function for getting user information
      public Public.UserInfosRep UserInfos(string serverUrl, DataUserInfosReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         string l_strResponse = SendRequest(serverUrl + "/Rights/userinfos", l_strData, this.Token);

         Internal.UserInfosRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.UserInfosRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.UserInfosRep l_oRepPub = new Public.UserInfosRep();
         // A null user in the reply stays null. Otherwise each field is copied one by one, with
         // profiles and sites turned into object[] or left null.
         if (null != l_oRepInt.user)
         {
            Public.User l_oUserInfos = new Public.User();
            if (null != l_oRepInt.user.profiles)
            {
               object[] l_Array = new object[l_oRepInt.user.profiles.Length];
               l_oRepInt.user.profiles.ToArray().CopyTo(l_Array, 0);
               l_oUserInfos.profiles = l_Array;
            }
            else
            {
               l_oUserInfos.profiles = null;
            }

            if (null != l_oRepInt.user.sites)
            {
               object[] l_Array = new object[l_oRepInt.user.sites.Length];
               l_oRepInt.user.sites.ToArray().CopyTo(l_Array, 0);
               l_oUserInfos.sites = l_Array;
            }
            else
            {
               l_oUserInfos.sites = null;
            }

            l_oUserInfos.name = l_oRepInt.user.name;
            l_oUserInfos.description = l_oRepInt.user.description;
            l_oUserInfos.securitylevel = l_oRepInt.user.securitylevel;
            l_oUserInfos.lang = l_oRepInt.user.lang;
            l_oUserInfos.email = l_oRepInt.user.email;
            l_oUserInfos.authenticationtype = l_oRepInt.user.authenticationtype;
            l_oUserInfos.authenticatex509 = l_oRepInt.user.authenticatex509;
            l_oUserInfos.validtilldate = l_oRepInt.user.validtilldate;
            l_oUserInfos.active = l_oRepInt.user.active;
            l_oUserInfos.lastactionuser = l_oRepInt.user.lastactionuser;
            l_oUserInfos.isvirtual = l_oRepInt.user.isvirtual;
            l_oUserInfos.issecurityleveldefined = l_oRepInt.user.issecurityleveldefined;
            l_oUserInfos.islanguagedefined = l_oRepInt.user.islanguagedefined;
            l_oUserInfos.twofactorauthlevel = l_oRepInt.user.twofactorauthlevel;
            l_oUserInfos.tfasecretcodevalid = l_oRepInt.user.tfasecretcodevalid;
            l_oUserInfos.lockedtilldate = l_oRepInt.user.lockedtilldate;
            l_oUserInfos.lockedtilltime = l_oRepInt.user.lockedtilltime;

            object l_user = new object();
            l_user = l_oUserInfos;
            l_oRepPub.user = l_user;
         }
         else
         {
            l_oRepPub.user = null;
         }

         // The rules object from the internal reply is placed in the public reply as an untyped
         // object, or left null when absent.
         if (null != l_oRepInt.rules)
         {
            Public.UserInfosRules l_RulesCopy = new Public.UserInfosRules();
            l_RulesCopy = l_oRepInt.rules;

            object l_rules = new object();
            l_rules = l_RulesCopy;
            l_oRepPub.rules = l_rules;
         }
         else
         {
            l_oRepPub.rules = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function for getting user list
      public Public.UserListRep UserList(string serverUrl, UserListReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         string l_strResponse = SendRequest(serverUrl + "/Rights/userlist", l_strData, this.Token);

         Internal.UserListRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.UserListRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.UserListRep l_oRepPub = new Public.UserListRep();
         if (null != l_oRepInt.profiles)
         {
            object[] l_ArrayProfil = new object[l_oRepInt.profiles.Length];
            l_oRepInt.profiles.ToArray().CopyTo(l_ArrayProfil, 0);
            l_oRepPub.profiles = l_ArrayProfil;
         }
         else
         {
            l_oRepPub.profiles = null;
         }

         if (null != l_oRepInt.sites)
         {
            object[] l_ArraySite = new object[l_oRepInt.sites.Length];
            l_oRepInt.sites.ToArray().CopyTo(l_ArraySite, 0);
            l_oRepPub.sites = l_ArraySite;
         }
         else
         {
            l_oRepPub.sites = null;
         }

         // Users whose names appear in the list of service names are skipped, so the returned
         // array can be shorter than the server's. For example, five users including "SRVC_SRA"
         // give four entries. Profiles and sites at the top level are copied without filtering.
         if (null != l_oRepInt.users)
         {
            List<Public.User> l_UserList = new List<Public.User>();

            for (int i = 0; i < l_oRepInt.users.Length; ++i)
            {
               Public.User l_User = new Public.User();
               if (false == m_SrvcUser.Contains(l_oRepInt.users[i].name))
               {
                  if (null != l_oRepInt.users[i].profiles)
                  {
                     object[] l_Array = new object[l_oRepInt.users[i].profiles.Length];
                     l_oRepInt.users[i].profiles.ToArray().CopyTo(l_Array, 0);
                     l_User.profiles = l_Array;
                  }
                  else
                  {
                     l_User.profiles = null;
                  }

                  if (null != l_oRepInt.users[i].sites)
                  {
                     object[] l_Array = new object[l_oRepInt.users[i].sites.Length];
                     l_oRepInt.users[i].sites.ToArray().CopyTo(l_Array, 0);
                     l_User.sites = l_Array;
                  }
                  else
                  {
                     l_User.sites = null;
                  }

                  l_User.name = l_oRepInt.users[i].name;
                  l_User.description = l_oRepInt.users[i].description;
                  l_User.securitylevel = l_oRepInt.users[i].securitylevel;
                  l_User.lang = l_oRepInt.users[i].lang;
                  l_User.email = l_oRepInt.users[i].email;
                  l_User.authenticationtype = l_oRepInt.users[i].authenticationtype;
                  l_User.authenticatex509 = l_oRepInt.users[i].authenticatex509;
                  l_User.validtilldate = l_oRepInt.users[i].validtilldate;
                  l_User.active = l_oRepInt.users[i].active;
                  l_User.lastactionuser = l_oRepInt.users[i].lastactionuser;
                  l_User.isvirtual = l_oRepInt.users[i].isvirtual;
                  l_User.issecurityleveldefined = l_oRepInt.users[i].issecurityleveldefined;
                  l_User.islanguagedefined = l_oRepInt.users[i].islanguagedefined;
                  l_User.twofactorauthlevel = l_oRepInt.users[i].twofactorauthlevel;
                  l_User.tfasecretcodevalid = l_oRepInt.users[i].tfasecretcodevalid;
                  l_User.lockedtilldate = l_oRepInt.users[i].lockedtilldate;
                  l_User.lockedtilltime = l_oRepInt.users[i].lockedtilltime;
                  l_UserList.Add(l_User);
               }
            }

            // The array is sized from the filtered list, so it holds no empty slots for the
            // skipped users.
            object[] l_oUsers = new object[l_UserList.Count];
            l_UserList.ToArray().CopyTo(l_oUsers, 0);
            l_oRepPub.users = l_oUsers;
         }
         else
         {
            l_oRepPub.users = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function for parameter informations
      public Public.PwdInfosRep PwdInfos(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";

         // Posts an empty body with token headers, and only the pwd part of the reply is exposed.
         string l_strResponse = SendRequest(serverUrl + "/Rights/paramsinfos", l_strData, this.Token);

         Internal.ParamsInfosRep l_oRepInt = m_oJsonSerializer.Deserialize<Internal.ParamsInfosRep>(l_strResponse);
         if (0 != l_oRepInt.error.number)
         {
            throw new Exception(l_oRepInt.error.description);
         }

         Public.PwdInfosRep l_oRepPub = new Public.PwdInfosRep();
         l_oRepPub.pwd = l_oRepInt.pwd;

         return l_oRepPub;
      }

      //public sage fcs authentification function of entry path
      public Public.ConnectionStringRep ConnectionString(string serverUrl, ConnectionStringReqPub p_oReqPub)
      {
         TokenChecking();

         // The product and type enums are sent as their name text.
         ConnectionStringReq p_oReq = new ConnectionStringReq();
         p_oReq.product = p_oReqPub.product.ToString(); ;
         p_oReq.type = p_oReqPub.type.ToString();


         if (true == m_oTools.getAutoGenerateCertificate())
         {
            FcsEncryptionCertificateFactory l_AutomaticGenCert = new FcsEncryptionCertificateFactory();
            if (false == l_AutomaticGenCert.Create(ref m_CertCryptConn))
            {
               throw new Exception("The certificate automatic generation failed.");
            }

            if (null == m_CertCryptConn)
            {
               throw new Exception("Certificate not genereted.");
            }
         }
         else
         {
            m_strSerialNumber = m_oTools.getSerialNumber(); //certificate serial number
            if (true == String.IsNullOrEmpty(m_strSerialNumber))
            {
               throw new Exception("The SerialNumber entry in Sage.fcs.client.dll.config file is empty or absent");
            }

            if (false == string.IsNullOrWhiteSpace(m_strSerialNumber) && null == m_CertCryptConn)
            {
               m_CertCryptConn = m_GetCert(m_strSerialNumber, "CurrentUser");
               if (null == m_CertCryptConn)
               {
                  m_CertCryptConn = m_GetCert(m_strSerialNumber, "LocalMachine");
               }
            }

            if (null == m_CertCryptConn)
            {
               throw new Exception("Certificate not found.");
            }
         }

         // Only the public half of the certificate key is serialized, as RSAKeyValue XML, because
         // false excludes the private parameters. The server uses it to encrypt the connection
         // string it returns.
         p_oReq.pubkey = m_CertCryptConn.PublicKey.Key.ToXmlString(false);

         String l_strData = m_oJsonSerializer.Serialize(p_oReq);
         l_strData = l_strData.Replace("\\u003c", "<");
         l_strData = l_strData.Replace("\\u003e", ">");

         String l_strResponse = SendRequest(serverUrl + "/Security/getconnectionstring", l_strData, this.Token);

         Internal.ConnectionStringRep l_oRep = m_oJsonSerializer.Deserialize<Internal.ConnectionStringRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception("Connection string module : " + l_oRep.error.description + " - N° " + l_oRep.error.number);
         }

         //DECRYPT CONNECTION STRING
         Byte[] l_CsBytes = Convert.FromBase64String(l_oRep.sConnectionString);
         // The connection string arrives as Base64 of RSA ciphertext. It is decrypted with the
         // certificate's private key using PKCS#1 v1.5 padding, and the plain bytes are read as
         // UTF-8.
         byte[] l_CsPlainBytes = ((RSACryptoServiceProvider)m_CertCryptConn.PrivateKey).Decrypt(l_CsBytes, false);
         l_oRep.sConnectionString = Encoding.UTF8.GetString(l_CsPlainBytes);

         Public.ConnectionStringRep l_oRepPub = new Public.ConnectionStringRep();
         l_oRepPub.connectionstring = l_oRep.sConnectionString;

         return l_oRepPub;
      }

      //public sage fcs authentification function of entry path
      public Public.UmDataVersionRep UmDataVersion(string serverUrl)
      {
         TokenChecking();

         // Posts an empty body with token headers; only the data version is passed to the caller.
         String l_strResponse = SendRequest(serverUrl + "/Environment/umdataversion", "", this.Token);

         Internal.UmDataVersionRep l_oRep = m_oJsonSerializer.Deserialize<Internal.UmDataVersionRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception("UmDataVersion string module : " + l_oRep.error.description + " - N° " + l_oRep.error.number);
         }

         Public.UmDataVersionRep l_oRepPub = new Public.UmDataVersionRep();
         l_oRepPub.dataversion = l_oRep.dataversion;

         return l_oRepPub;
      }

      //public sage fcs authentification function of entry path
      public Public.UmFeaturesProductKeyRep UmFeaturesProductKey(string serverUrl, UmFeaturesProductKeyReqPub p_oReq)
      {
         TokenChecking();

         UmFeaturesProductKeyReq p_oReqInt = new UmFeaturesProductKeyReq();
         // The product key enum is sent as its name text, and only the features field of the reply
         // is exposed.
         p_oReqInt.productkey = p_oReq.productkey.ToString();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReqInt);

         String l_strResponse = SendRequest(serverUrl + "/Environment/umfeaturesproductkey", l_strData, this.Token);

         Internal.UmFeaturesProductKeyRep l_oRep = m_oJsonSerializer.Deserialize<Internal.UmFeaturesProductKeyRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception("UmFeaturesProductKey string module : " + l_oRep.error.description + " - N° " + l_oRep.error.number);
         }

         Public.UmFeaturesProductKeyRep l_oRepPub = new Public.UmFeaturesProductKeyRep();
         l_oRepPub.featuresproductkey = l_oRep.featuresproductkey;

         return l_oRepPub;
      }

      //Public sage fcs authentification function to import bank statement
      public void ImpStmt(string serverUrl, ImportStmtReq p_oReq)
      {
         TokenChecking();

         //upload file
         PostImpStmtReq l_oPostImpStmtReq = new PostImpStmtReq();
         l_oPostImpStmtReq.origin = p_oReq.origin;
         l_oPostImpStmtReq.type = p_oReq.type;
         l_oPostImpStmtReq.bic = p_oReq.bic;
         l_oPostImpStmtReq.ctrlconti = p_oReq.ctrlconti;
         l_oPostImpStmtReq.ctrlinte = p_oReq.ctrlinte;
         l_oPostImpStmtReq.entity = p_oReq.entity;
         l_oPostImpStmtReq.format = p_oReq.format;
         // The whole statement file is read into memory, compressed by JsonHelpers.Zip and sent as
         // Base64 in the JSON body.
         l_oPostImpStmtReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oReq.filepath)));
         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(l_oPostImpStmtReq);
         String l_strResponse = SendRequest(serverUrl + "/DTSBKSTMT/bspostimport", l_strData, this.Token);

         Internal.ImportStmtRep l_oRep = m_oJsonSerializer.Deserialize<Internal.ImportStmtRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         //check if file is imported
         FollowImpStmtReq l_oFollowImpStmtReq = new FollowImpStmtReq();
         // The job id returned by the upload identifies the import for the polling requests below.
         l_oFollowImpStmtReq.idjob = l_oRep.idjob;
         l_oFollowImpStmtReq.origin = p_oReq.origin;
         l_strData = m_oJsonSerializer.Serialize(l_oFollowImpStmtReq);

         // Polling backs off linearly, sleeping n times the base number of seconds before the n-th
         // poll. With a base of 2 and a timeout of 10, it sleeps 2, 4 and 6 seconds, the counter
         // reaches 2, 6 and 12, and after the third empty poll it throws "Stmt timeout."
         Int32 l_iStepFmtTimeout = 1;
         Int32 l_iStmtBaseTimeTry = m_oTools.getStmtBaseTimeTry();
         Int32 l_iTimeSpendToTryFmt = 0;

         while (true)
         {
            Thread.Sleep(l_iStepFmtTimeout * l_iStmtBaseTimeTry * 1000);//php request duration

            l_strResponse = SendRequest(serverUrl + "/DTSBKSTMT/bsfollowimport", l_strData, this.Token);
            Internal.BsFollowImportRep l_oRepFmtWkr = m_oJsonSerializer.Deserialize<Internal.BsFollowImportRep>(l_strResponse);
            // Error number 3 is not treated as a failure and polling continues; any other nonzero
            // number throws.
            if (0 != l_oRepFmtWkr.error.number && 3 != l_oRepFmtWkr.error.number)
            {
               throw new Exception(l_oRepFmtWkr.error.description);
            }
            // The import counts as finished once the reply holds a non-empty file. The file
            // content itself is not stored by this method.
            if (false == String.IsNullOrEmpty(l_oRepFmtWkr.file))
            {
               break;
            }

            l_iTimeSpendToTryFmt += l_iStepFmtTimeout * l_iStmtBaseTimeTry;
            if (l_iTimeSpendToTryFmt > m_oTools.getStmtResponseTimeout())
            {
               throw new Exception("Stmt timeout.");
            }

            l_iStepFmtTimeout++;
         }
      }

      //Public sage fcs authentification function to get the apifmt project list
      public Public.ProjectListRep ProjectList(string serverUrl, ProjectListReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtprojectlist", l_strData, this.Token);

         Internal.ProjectListRep l_oRep = m_oJsonSerializer.Deserialize<Internal.ProjectListRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         Public.ProjectListRep l_oRepPub = new Public.ProjectListRep();
         if (null != l_oRep.projects)
         {
            // Each project is rebuilt as a public ProjectList. Its types are copied into an
            // object[] or left null, and its family is rebuilt with a derived type.
            object[] l_Array = new object[l_oRep.projects.Count];
            for (int j = 0; j < l_oRep.projects.Count; ++j)
            {
               Public.ProjectList l_ProjectList = new Public.ProjectList();
               if (null != l_oRep.projects[j].types)
               {
                  object[] l_ArrayTYPES = new object[l_oRep.projects[j].types.Count];
                  l_oRep.projects[j].types.ToArray().CopyTo(l_ArrayTYPES, 0);
                  l_ProjectList.types = l_ArrayTYPES;
               }
               else
               {
                  l_ProjectList.types = null;
               }
               l_ProjectList.code = l_oRep.projects[j].code;
               l_ProjectList.name = l_oRep.projects[j].name;
               l_ProjectList.licence = l_oRep.projects[j].licence;
               if (null != l_oRep.projects[j].family)
               {
                  l_ProjectList.family = new Public.ApifmtFamily();
                  l_ProjectList.family.id = l_oRep.projects[j].family.id;
                  l_ProjectList.family.name = l_oRep.projects[j].family.name;
                  l_ProjectList.family.desc = l_oRep.projects[j].family.desc;

                  // The family type comes from an exact, case-sensitive name match. Seven names
                  // give DEBIT, three give CREDIT, and every other name, including unknown ones,
                  // gives STATEMENT_REPORT. FamilyList holds the same table, so the two must be
                  // kept in step.
                  if ((0 == String.Compare(l_oRep.projects[j].family.name, "Domestic")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "Treasury")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "International")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "Cheque")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "Maturity")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "Letter_of_credit")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "Commercial_Transfers")))
                  {
                     l_ProjectList.family.type = FamilyType.DEBIT;
                  }
                  else
                  if ((0 == String.Compare(l_oRep.projects[j].family.name, "Domestic_direct_debit")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "Early_credits")) ||
                           (0 == String.Compare(l_oRep.projects[j].family.name, "Client_draft")))
                  {
                     l_ProjectList.family.type = FamilyType.CREDIT;
                  }
                  else
                  {
                     l_ProjectList.family.type = FamilyType.STATEMENT_REPORT;
                  }
               }
               else
               {
                  l_ProjectList.family = null;
               }
               // The remaining project fields are copied as they are, and each rebuilt project
               // goes into the slot matching its index.
               l_ProjectList.format = l_oRep.projects[j].format;
               l_ProjectList.nbrwork = l_oRep.projects[j].nbrwork;
               l_ProjectList.productid = l_oRep.projects[j].productid;

               l_Array[j] = l_ProjectList;
            }
            l_oRepPub.projects = l_Array;
         }
         else
         {
            l_oRep.projects = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function to get the apifmt work list
      public Public.WorkListRep WorkList(string serverUrl, WorkListReq p_oReq)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(p_oReq);

         String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtworklist", l_strData, this.Token);

         Internal.WorkListRep l_oRep = m_oJsonSerializer.Deserialize<Internal.WorkListRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         Public.WorkListRep l_oRepPub = new Public.WorkListRep();

         if (null != l_oRep.works)
         {
            object[] l_Array = new object[l_oRep.works.Count];
            for (int i = 0; i < l_oRep.works.Count; ++i)
            {
               // Types and tasks are copied without null checks, so every work in the reply must
               // carry both lists, or a NullReferenceException is thrown.
               object[] l_oArrayTypes = new object[l_oRep.works[i].types.Count];
               l_oRep.works[i].types.ToArray().CopyTo(l_oArrayTypes, 0);
               object[] l_oArrayTasks = new object[l_oRep.works[i].tasks.Count];
               l_oRep.works[i].tasks.ToArray().CopyTo(l_oArrayTasks, 0);
               Public.WorkList l_WorkList = new Public.WorkList();
               l_WorkList.code = l_oRep.works[i].code;
               l_WorkList.name = l_oRep.works[i].name;
               l_WorkList.version = l_oRep.works[i].version;
               l_WorkList.types = l_oArrayTypes;
               l_WorkList.tasks = l_oArrayTasks;

               l_Array[i] = l_WorkList;
            }
            l_oRepPub.works = l_Array;
         }
         else
         {
            l_oRepPub.works = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function to get the apifmt format list
      public Public.ApifmtFormatListRep FormatList(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";

         String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtformatlist", l_strData, this.Token);

         Internal.ApifmtFormatListRep l_oRep = m_oJsonSerializer.Deserialize<Internal.ApifmtFormatListRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         Public.ApifmtFormatListRep l_oRepPub = new Public.ApifmtFormatListRep();
         // Formats are copied without a null check, so the reply must always contain a formats
         // list.
         Object[] l_Array = new object[l_oRep.formats.Count];
         l_oRep.formats.ToArray().CopyTo(l_Array, 0);
         l_oRepPub.formats = l_Array;

         return l_oRepPub;
      }

      //Public sage fcs authentification function to get the apifmt family list
      public Public.ApifmtFamilyListRep FamilyList(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";

         String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtfamilylist", l_strData, this.Token);

         Internal.ApifmtFamilyListRep l_oRep = m_oJsonSerializer.Deserialize<Internal.ApifmtFamilyListRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         Public.ApifmtFamilyListRep l_oRepPub = new Public.ApifmtFamilyListRep();

         if (null != l_oRep.families)
         {
            List<Public.ApifmtFamily> l_oList = new List<Public.ApifmtFamily>();
            for (int i = 0; i < l_oRep.families.Count; ++i)
            {
               Public.ApifmtFamily l_FamilyList = new Public.ApifmtFamily();

               l_FamilyList.id = l_oRep.families[i].id;
               l_FamilyList.name = l_oRep.families[i].name;
               l_FamilyList.desc = l_oRep.families[i].desc;

               // Same name-to-type table as ProjectList: seven DEBIT names, three CREDIT names,
               // and STATEMENT_REPORT for anything else.
               if ((0 == String.Compare(l_oRep.families[i].name, "Domestic")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "Treasury")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "International")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "Cheque")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "Maturity")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "Letter_of_credit")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "Commercial_Transfers")))
               {
                  l_FamilyList.type = FamilyType.DEBIT;
               }
               else
               if ((0 == String.Compare(l_oRep.families[i].name, "Domestic_direct_debit")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "Early_credits")) ||
                        (0 == String.Compare(l_oRep.families[i].name, "Client_draft")))
               {
                  l_FamilyList.type = FamilyType.CREDIT;
               }
               else
               {
                  l_FamilyList.type = FamilyType.STATEMENT_REPORT;
               }

               l_oList.Add(l_FamilyList);
            }

            object[] l_Array = new object[l_oList.Count];
            l_oList.ToArray().CopyTo(l_Array, 0);
            l_oRepPub.families = l_Array;
         }
         else
         {
            l_oRepPub.families = null;
         }

         return l_oRepPub;
      }

      //Public sage fcs authentification function to get the apifmt product list
      public Public.ApifmtProductListRep ProductList(string serverUrl)
      {
         TokenChecking();

         //Serialisation de la requete.
         String l_strData = "";

         String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtproductlist", l_strData, this.Token);

         Internal.ApifmtProductListRep l_oRep = m_oJsonSerializer.Deserialize<Internal.ApifmtProductListRep>(l_strResponse);
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         Public.ApifmtProductListRep l_oRepPub = new Public.ApifmtProductListRep();
         // Posts an empty body with token headers; products are copied into an object[] or left
         // null.
         if (null != l_oRep.products)
         {
            Object[] l_Array = new object[l_oRep.products.Count];
            l_oRep.products.ToArray().CopyTo(l_Array, 0);
            l_oRepPub.products = l_Array;
         }
         else
         {
            l_oRepPub.products = null;
         }

         return l_oRepPub;
      }

      //Parse command line arguments
      private String[] m_ParseArguments(string p_strCmdLine)
      {
         // Spaces outside double quotes are turned into newlines, and the text is then split on
         // newlines, so quoted parts stay whole with their quotes kept. Callers strip the quotes
         // later. For example, a "b c" d gives three entries: a, "b c" with quotes, and d. Two
         // spaces in a row give an empty entry, and a newline already in the input also splits.
         char[] parmChars = p_strCmdLine.ToCharArray();
         bool l_blnInDoubleQuote = false;
         for (int i = 0; i < parmChars.Length; i++)
         {
            if (parmChars[i] == '"')
            {
               l_blnInDoubleQuote = !l_blnInDoubleQuote;
            }

            if (!l_blnInDoubleQuote && parmChars[i] == ' ')
            {
               parmChars[i] = '\n';
            }
         }

         return (new string(parmChars)).Split('\n');
      }

      //Private sage fcs function to get the apifmt work data
      private Internal.ApifmtWorkDataRep m_GetWorkData(string serverUrl, ApifmtWorkDataReq p_oReq)
      {
         // Uses its own serializer with default settings rather than the shared one whose length
         // limit the constructor raised.
         JavaScriptSerializer l_oJsonSerializer = new JavaScriptSerializer();

         //Serialisation de la requete.
         String l_strData = l_oJsonSerializer.Serialize(p_oReq);

         String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtworkdata", l_strData, this.Token);

         Internal.ApifmtWorkDataRep l_oRep = l_oJsonSerializer.Deserialize<Internal.ApifmtWorkDataRep>(l_strResponse);

         // A nonzero error throws before returning, so the callers' Add into the work cache never
         // stores a failed reply.
         if (0 != l_oRep.error.number)
         {
            throw new Exception(l_oRep.error.description);
         }

         return l_oRep;
      }

      //Function to convert Sage.fcs.client.WorkExecReq to Sage.fcs.client.Public.ApifmtPostWorkReq
      private void m_WorkExecReqToApifmtPostWorkReq(string serverUrl, WorkExecReq p_oWorkExecReq, ref ApifmtPostWorkReq p_oApifmtPostWorkReq, ref string p_strCode, ref String[] p_arrArgs, ref List<Public.ApifmtWorkType> p_oWorkTypes)
      {
         // A work run through this path must have a parameter string, because every branch below
         // reads positional arguments from it.
         if (null == p_oWorkExecReq.parameters)
         {
            throw new Exception("No parameters have been passed.");
         }

         // The cache key joins product, project and work with dashes. For example, product X,
         // project P1 and work W2 give "X-P1-W2". The cache belongs to this builder and never
         // expires. A reply without a work is cached too, so later calls throw the same error
         // without asking the server again.
         string l_strKey = p_oWorkExecReq.product.ToString() + "-" +
                               p_oWorkExecReq.project + "-" +
                               p_oWorkExecReq.work;

         Internal.ApifmtWorkDataRep l_WorkData = null;

         //If work doesn't exist in list, call dts to get work data
         if (false == m_ApifmtWorkData.ContainsKey(l_strKey))
         {
            ApifmtWorkDataReq l_oReq = new ApifmtWorkDataReq();
            l_oReq.product = p_oWorkExecReq.product.ToString();
            l_oReq.project = p_oWorkExecReq.project;
            l_oReq.work = p_oWorkExecReq.work;

            m_ApifmtWorkData.Add(l_strKey, m_GetWorkData(serverUrl, l_oReq));
         }

         //Get work data from list
         l_WorkData = m_ApifmtWorkData[l_strKey];
         if (null == l_WorkData.work)
         {
            throw new Exception(String.Format("Work {0} does not exist for project {1} of product {2}.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
         }

         // The work code is upper-cased, so every comparison below is against upper-case literals.
         p_strCode = l_WorkData.work.code.ToUpper();
         p_oWorkTypes = l_WorkData.work.types;

         p_oApifmtPostWorkReq.product = p_oWorkExecReq.product.ToString();
         p_oApifmtPostWorkReq.project = p_oWorkExecReq.project;
         p_oApifmtPostWorkReq.work = p_oWorkExecReq.work;
         p_oApifmtPostWorkReq.cliversion = "";
         p_oApifmtPostWorkReq.rptversion = "";

         // The parsed arguments are positional, and their meaning depends on the work code as
         // shown in each branch. A missing position throws IndexOutOfRangeException.
         p_arrArgs = m_ParseArguments(p_oWorkExecReq.parameters);

         // The first argument is the data file and the second is the output base name. The
         // companion files named by that base plus ".B01" and ".H00" must exist, since
         // ReadAllBytes throws when they do not.
         if (p_strCode == "REMITTANCESLIP" || p_strCode == "BORDEREAU")
         {
            //$DATAFILE$ $OUTPUTFILE$
            p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
            //// $OUTPUTFILE$
            string l_strFile = p_arrArgs[1].Replace("\"", "");
            p_oApifmtPostWorkReq.fileb01 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFile + ".B01")));
            p_oApifmtPostWorkReq.fileh00 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFile + ".H00")));
            return;
         }

         // Only the data file named by the first argument is uploaded. WorkExec later unpacks the
         // result to the second argument.
         if (p_strCode == "PREPA")
         {
            //$DATAFILE$ $OUTPUTFILE$
            p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));

            return;
         }

         // The first argument's file is uploaded as the main file and the third argument's file as
         // errfile. WorkExec writes the result to the second argument.
         if (p_strCode == "DELREJET" || p_strCode == "DELSIGNE")
         {
            //$DATAFILE$ $REGEX$ $OUTPUTFILE$
            p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
            p_oApifmtPostWorkReq.errfile = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[2].Replace("\"", ""))));

            return;
         }

         // Only the data file named by the first argument is uploaded. WorkExec writes the result
         // to the second argument and may append to it.
         if (p_strCode == "BCP_GEN_CERG" || p_strCode == "CONV_FMT_CERG")
         {
            //$OPTIONS$ $DATAFILE$ $OUTPUTFILE$
            p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));

            return;
         }

         // The arguments string sent to the server is fixed here instead of coming from the
         // caller.
         if (p_strCode == "BCP_SOLDE")
         {
            //$INPUTFILE$ $OUTPUTFILE$
            p_oApifmtPostWorkReq.args = "$INPUTFILE$ $OUTPUTFILE$";
            p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));

            return;
         }

         // The second to fifth arguments are sent as raw text with their quotes kept. WorkExec
         // uses the sixth argument as the output path.
         if (p_strCode == "UPDATEFILE")
         {
            //$DATAFILE$ $CODEINTERLOCUTEUR$ $CODEPROTOCOLE$ $CODESERVICE$ $CODECLIENT$ $OUTPUTFILE$
            p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
            p_oApifmtPostWorkReq.updatefile_interlocutor = p_arrArgs[1];
            p_oApifmtPostWorkReq.updatefile_protocolo = p_arrArgs[2];
            p_oApifmtPostWorkReq.updatefile_servicio = p_arrArgs[3];
            p_oApifmtPostWorkReq.updatefile_cliente = p_arrArgs[4];

            return;
         }

         // Branch order matters. The legacy codes above return before any type check, so they are
         // handled the same whatever their types list holds.
         if (-1 != p_oWorkTypes.FindIndex(t => t.code == 5))//EDS API v5
         {
            if (p_strCode == "HAA_VISU" ||
                     p_strCode == "HKD_VISU" ||
                     p_strCode == "HTD_VISU" ||
                     p_strCode == "HPD_VISU")
            {
               //$DATAFILE$ $OUTPUTFILE$ EBKSPartner
               p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
               p_oApifmtPostWorkReq.ebics_partner = p_arrArgs[1];

               return;
            }

            // For the three report codes, the first argument can take the form language\file. Text
            // before the first backslash becomes rptlang and the rest becomes rptfile, so
            // "FR\r.rpt" gives FR and r.rpt. Without a backslash the whole argument is the file
            // and rptlang stays unset.
            if (p_strCode == "ODBC_TXT_VISU" || p_strCode == "SQL_FORMULA_VISU" || p_strCode == "SQL_TABLES_VISU")
            {
               int i = p_arrArgs[0].IndexOf("\\");
               if (-1 != i)
               {
                  p_oApifmtPostWorkReq.rptfile = p_arrArgs[0].Substring(i + 1);
                  p_oApifmtPostWorkReq.rptlang = p_arrArgs[0].Substring(0, i);
               }
               else
               {
                  p_oApifmtPostWorkReq.rptfile = p_arrArgs[0];
               }

               switch (p_strCode)
               {
                  //$REPORTFILE$$REF$$VISUALISATION$$VARIABLEPARAMETERVALUES$             
                  case "SQL_FORMULA_VISU":
                     {
                        // The fourth argument carries the report parameters, and the fifth
                        // argument becomes the SQL request in every mode.
                        p_oApifmtPostWorkReq.rptparam = p_arrArgs[3];

                        String l_strRet = p_arrArgs[4];
                        p_oApifmtPostWorkReq.rptsqlreq = p_arrArgs[2] == "V" || p_arrArgs[2] == "VL" || p_arrArgs[2] == "I" || p_arrArgs[2] == "IL" ? l_strRet : l_strRet;
                     }
                     break;

                  case "SQL_TABLES_VISU":
                     {
                        String l_strRet = p_arrArgs[3];
                        p_oApifmtPostWorkReq.rptsqlreq = p_arrArgs[2] == "V" || p_arrArgs[2] == "VL" || p_arrArgs[2] == "I" || p_arrArgs[2] == "IL" ? l_strRet : p_arrArgs[4];
                     }
                     break;

                  //Constitution d’un fichier en fonction du résultat de la requête pour être différencié du rapport
                  case "ODBC_TXT_VISU":
                     {
                        // Gathers every file in the output's folder that shares its base name,
                        // with any extension and without looking in subfolders. For example,
                        // output C:\o\rep.pdf also collects rep.txt.
                        List<String> l_oFiles = new List<String>();

                        string l_strFile = p_arrArgs[1].Replace("\"", "");
                        String l_FileName = Path.GetFileNameWithoutExtension(l_strFile);
                        string[] l_oFilesAllDataAssociate = Directory.GetFiles(Path.GetDirectoryName(l_strFile), l_FileName + ".*", SearchOption.TopDirectoryOnly);
                        for (int j = 0; j < l_oFilesAllDataAssociate.Length; ++j)
                        {
                           l_oFiles.Add(l_oFilesAllDataAssociate[j]);
                        }

                        //Archive Json escaped as Base64
                        String l_strArchive = JsonHelpers.ZipInFile(l_oFiles);
                        String l_strData = "";
                        // ZipInFile returns the archive path, or an empty string when nothing was
                        // archived, in which case an empty file field is sent. The archive is sent
                        // as raw Base64 without further zipping and is then deleted.
                        if ("" != l_strArchive)
                        {
                           //allows uploadString to work around the default encoding scheme
                           //see for more info http://support.microsoft.com/kb/2019078
                           l_strData = Convert.ToBase64String(File.ReadAllBytes(l_strArchive));
                           if (true == File.Exists(l_strArchive))
                           {
                              File.Delete(l_strArchive);
                           }
                        }
                        p_oApifmtPostWorkReq.file = l_strData;
                     }
                     break;
               }

               return;
            }

            // For other v5 works, a mode in the third argument ending in L (VL, IL or PL) sets
            // visuprepa to "L". It also attaches the optional companion files .B00, .C00, .C01 and
            // .TOT found beside the data file.
            if (p_arrArgs[2] == "VL" || p_arrArgs[2] == "IL" || p_arrArgs[2] == "PL")
            {
               p_oApifmtPostWorkReq.visuprepa = "L";
               string l_strFile = p_arrArgs[0].Replace("\"", "");
               p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFile)));

               // The root name is the data path with its last extension removed. For example,
               // C:\d\pay.txt gives C:\d\pay, so the first companion file sought is C:\d\pay.B00.
               // A path with no dot is used whole.
               int l_i = l_strFile.LastIndexOf('.');
               string l_strRootFile = "";
               if (-1 == l_i)
               {
                  l_strRootFile = l_strFile;
               }
               else
               {
                  l_strRootFile = l_strFile.Substring(0, l_i);
               }
               if (true == File.Exists(l_strRootFile + ".B00"))
               {
                  p_oApifmtPostWorkReq.fileb00 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strRootFile + ".B00")));
               }
               if (true == File.Exists(l_strRootFile + ".C00"))
               {
                  p_oApifmtPostWorkReq.filec00 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strRootFile + ".C00")));
               }
               if (true == File.Exists(l_strRootFile + ".C01"))
               {
                  p_oApifmtPostWorkReq.filec01 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strRootFile + ".C01")));
               }

               if (true == File.Exists(l_strRootFile + ".TOT"))
               {
                  p_oApifmtPostWorkReq.filetot = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strRootFile + ".TOT")));
               }
            }
            else
            {
               // In any other mode, only the data file from the first argument is uploaded.
               p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
            }

            // The last argument may hold a "ref:" marker anywhere in it. The text after the
            // marker, with quotes removed, becomes the report reference, so ref:ABC gives ABC.
            int l_j = p_arrArgs[p_arrArgs.Length - 1].IndexOf("ref:");
            if (-1 != l_j)
            {
               p_oApifmtPostWorkReq.rptreference = p_arrArgs[p_arrArgs.Length - 1].Substring(l_j + 4).Replace("\"", "");
            }

            return;
         }

         // Under type code 7, only codes starting with FLUX_5_ or ACMT024_SEPAMAIL_ are accepted
         // here. Any other code, and any work with neither type 5 nor type 7, is rejected with a
         // pointer to GenericWorkExec.
         if (-1 != p_oWorkTypes.FindIndex(t => t.code == 7))//EDS API v6
         {
            if (p_strCode.StartsWith("FLUX_5_") || p_strCode.StartsWith("ACMT024_SEPAMAIL_"))
            {
               p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
               return;
            }
            else
            {
               throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }
         }
         else
         {
            throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
         }
      }

      //test cmd line args
      private void m_TestGenericCmdArgs(GenericWorkExecReq p_oWorkExecReq)
      {
         // Checks run only when command arguments are given. Each placeholder that appears
         // requires its matching path, and empty arguments pass with no checks.
         if (false == String.IsNullOrWhiteSpace(p_oWorkExecReq.cmdargs))
         {
            if (true == p_oWorkExecReq.cmdargs.Contains("$INPUTFILE$") && true == String.IsNullOrWhiteSpace(p_oWorkExecReq.infile))
            {
               throw new Exception(String.Format("Input file is missing for work {0} of project {1} of product {2}.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product));
            }

            if (true == p_oWorkExecReq.cmdargs.Contains("$OUTPUTFILE$") && true == String.IsNullOrWhiteSpace(p_oWorkExecReq.outfile))
            {
               throw new Exception(String.Format("Output file is missing for work {0} of project {1} of product {2}.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product));
            }
         }
      }

      //Public sage fcs authentification function to execute apifmt's work
      public GenericWorkExecRep GenericWorkExec(string serverUrl, GenericWorkExecReq p_oWorkExecReq)
      {
         TokenChecking();

         GenericWorkExecRep l_oRepPub = new GenericWorkExecRep();

         //useful variables
         string l_strKey = p_oWorkExecReq.product.ToString() + "-" +
                               p_oWorkExecReq.project + "-" +
                               p_oWorkExecReq.work;

         Internal.ApifmtWorkDataRep l_WorkData = null;

         //If work doesn't exist in list, call dts to get work data
         if (false == m_ApifmtWorkData.ContainsKey(l_strKey))
         {
            ApifmtWorkDataReq l_oReq = new ApifmtWorkDataReq();
            l_oReq.product = p_oWorkExecReq.product.ToString();
            l_oReq.project = p_oWorkExecReq.project;
            l_oReq.work = p_oWorkExecReq.work;

            m_ApifmtWorkData.Add(l_strKey, m_GetWorkData(serverUrl, l_oReq));
         }

         //Get work data from list
         l_WorkData = m_ApifmtWorkData[l_strKey];

         //Let's go to make our request 
         ApifmtPostWorkReq l_oApifmtPostWorkReq = new ApifmtPostWorkReq();
         l_oApifmtPostWorkReq.product = p_oWorkExecReq.product.ToString();
         l_oApifmtPostWorkReq.project = p_oWorkExecReq.project;
         l_oApifmtPostWorkReq.work = p_oWorkExecReq.work;
         l_oApifmtPostWorkReq.cliversion = "";
         l_oApifmtPostWorkReq.rptversion = "";

         // The work check comes after the request fields are filled but before the code is read,
         // so an unknown work throws before any file is touched.
         if (null == l_WorkData.work)
         {
            throw new Exception(String.Format("Work {0} does not exist for project {1} of product {2}.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
         }

         string l_strCode = l_WorkData.work.code.ToUpper();

         // The caller's command arguments are sent exactly as given, unlike WorkExec, which parses
         // them locally.
         l_oApifmtPostWorkReq.args = p_oWorkExecReq.cmdargs;

         //LegacyEds
         if (l_strCode == "REMITTANCESLIP" ||
              l_strCode == "BORDEREAU" ||
              l_strCode == "PREPA" ||
              l_strCode == "DELREJET" ||
              l_strCode == "DELSIGNE" ||
              l_strCode == "BCP_GEN_CERG" ||
              l_strCode == "CONV_FMT_CERG" ||
              l_strCode == "UPDATEFILE" ||
              l_strCode == "BFI_MQ"
              )
         {
            throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
         }

         // Under type code 5, the visualisation codes and any work that also carries type code 6
         // are rejected. Every other v5 work has its input file uploaded.
         if (-1 != l_WorkData.work.types.FindIndex(t => t.code == 5))//EDS API v5
         {
            if (l_strCode == "HAA_VISU" ||
                  l_strCode == "HKD_VISU" ||
                  l_strCode == "HTD_VISU" ||
                  l_strCode == "HPD_VISU" ||
                  l_strCode == "ODBC_TXT_VISU" ||
                  l_strCode == "SQL_FORMULA_VISU" ||
                  l_strCode == "SQL_TABLES_VISU")
            {
               throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }
            else
            if (-1 != l_WorkData.work.types.FindIndex(t => t.code == 6))
            {
               throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }
            else
            {
               m_TestGenericCmdArgs(p_oWorkExecReq);

               l_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oWorkExecReq.infile.Replace("\"", ""))));
            }
         }
         else
         if (-1 != l_WorkData.work.types.FindIndex(t => t.code == 7))//EDS API v6
         {
            // Under type code 7, codes ending in _VIASBE, _RB7 or _RB9, or equal to the listed
            // P160 code, belong to WorkExec. Every other v7 work has its input file uploaded.
            if (true == l_WorkData.work.code.EndsWith("_SCT_VIASBE"))
            {
               throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }

            if (l_strCode.EndsWith("_VIASBE") ||
                 l_strCode == "P160_2_SDD_VIA_FRPPAIEMENT" ||
                 l_strCode == "P160_2_SDD_VIA_FRPPAIEMENT" ||
                 l_strCode.EndsWith("_RB7") ||
                 l_strCode.EndsWith("_RB9"))
            {
               throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }
            else
            {
               m_TestGenericCmdArgs(p_oWorkExecReq);

               l_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oWorkExecReq.infile.Replace("\"", ""))));
            }
         }
         else
         {
            // Works with neither type code also upload the input file. So every accepted path
            // reads infile, and it must be a readable path even when the arguments lack
            // $INPUTFILE$.
            m_TestGenericCmdArgs(p_oWorkExecReq);

            l_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oWorkExecReq.infile.Replace("\"", ""))));
         }

         Internal.ApifmtPostWorkSyncRep l_oRepApifmtPostWorkSync = null;

         String l_strData = m_oJsonSerializer.Serialize(l_oApifmtPostWorkReq);
         // The synchronous endpoint is used when the Base64 payload is under 10,240 characters and
         // fewer than 20 synchronous posts are running. Otherwise the work is posted for
         // asynchronous processing and polled. For example, an 8,000-character payload with 3
         // running posts goes synchronous, while a 12,000-character payload goes asynchronous.
         if ((null == l_oApifmtPostWorkReq.file && m_iApifmtNbrSyncRun < 20) ||
                 (l_oApifmtPostWorkReq.file.Length < 10240 && m_iApifmtNbrSyncRun < 20))
         {
            Interlocked.Increment(ref m_iApifmtNbrSyncRun);
            try
            {
               String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtpostworksync", l_strData, this.Token);
               // The synchronous reply's error is not checked here; it is checked below together
               // with the polled result.
               l_oRepApifmtPostWorkSync = m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkSyncRep>(l_strResponse);
            }
            finally
            {
               Interlocked.Decrement(ref m_iApifmtNbrSyncRun);
            }
         }
         else
         {
            //Post work
            String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtpostwork", l_strData, this.Token);
            //Deserialisation de la reponse.
            Internal.ApifmtPostWorkRep l_oRepApifmt = m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkRep>(l_strResponse);
            // An error on the asynchronous post throws at once. Otherwise the returned request id
            // identifies the work for polling.
            if (0 != l_oRepApifmt.error.number)
            {
               throw new Exception(l_oRepApifmt.error.description);
            }

            //Follow Post Work
            ApifmtFollowWorkReq l_oFollowRepApifmt = new ApifmtFollowWorkReq();
            l_oFollowRepApifmt.idreq = l_oRepApifmt.idreq;
            l_strData = m_oJsonSerializer.Serialize(l_oFollowRepApifmt);

            // Same linear backoff as ImpStmt, using the work timing settings. With a base of 1 and
            // a timeout of 5, it sleeps 1, 2 and 3 seconds, the counter reaches 1, 3 and 6, and it
            // throws "Apifmt timeout." after the third poll.
            Int32 l_iStepFmtTimeout = 1;
            Int32 l_iApifmtBaseTimeTry = m_oTools.getApifmtBaseTimeTry();
            Int32 l_iTimeSpendToTryFmt = 0;

            while (true)
            {
               Thread.Sleep(l_iStepFmtTimeout * l_iApifmtBaseTimeTry * 1000);//php request duration

               l_strResponse = SendRequest(serverUrl + "/DTS/apifmtfollowwork", l_strData, this.Token);
               Internal.ApifmtFollowWorkRep l_oRepFmtWkr = m_oJsonSerializer.Deserialize<Internal.ApifmtFollowWorkRep>(l_strResponse);
               // Error number 3 does not stop polling. Status 2 or 3 ends the loop, and any other
               // status keeps it waiting.
               if (0 != l_oRepFmtWkr.error.number && 3 != l_oRepFmtWkr.error.number)
               {
                  throw new Exception(l_oRepFmtWkr.error.description);
               }
               if (2 == l_oRepFmtWkr.status ||
                        3 == l_oRepFmtWkr.status)
               {
                  // The polled reply is copied into the synchronous reply shape, so both paths
                  // share the error handling and output code below.
                  l_oRepApifmtPostWorkSync = new Internal.ApifmtPostWorkSyncRep();
                  l_oRepApifmtPostWorkSync.file = l_oRepFmtWkr.file;
                  l_oRepApifmtPostWorkSync.error = new Internal.Erreur();
                  l_oRepApifmtPostWorkSync.error.number = l_oRepFmtWkr.error.number;
                  l_oRepApifmtPostWorkSync.error.description = l_oRepFmtWkr.error.description;
                  l_oRepApifmtPostWorkSync.trace = l_oRepFmtWkr.trace;
                  break;
               }
               l_iTimeSpendToTryFmt += l_iStepFmtTimeout * l_iApifmtBaseTimeTry;
               if (l_iTimeSpendToTryFmt > m_oTools.getApifmtResponseTimeout())
               {
                  throw new Exception("Apifmt timeout.");
               }
               l_iStepFmtTimeout++;
            }

         }

         l_oRepPub.trace = l_oRepApifmtPostWorkSync.trace;

         if (0 != l_oRepApifmtPostWorkSync.error.number)
         {
            throw new Exception("Error : [" + l_oRepApifmtPostWorkSync.error.description + "]" +
                                ((!String.IsNullOrEmpty(l_oRepApifmtPostWorkSync.trace)) ?
                                 " Trace : [" + l_oRepApifmtPostWorkSync.trace + "]" : ""));
         }

         // With concatdata, when the output file exists the result is unzipped to a temporary name
         // made of the output path, the current ticks and ".append". That file is appended to the
         // output and then deleted. Otherwise the result is unzipped straight to the output path.
         if (true == p_oWorkExecReq.concatdata)
         {
            string l_strOutfile = p_oWorkExecReq.outfile.Replace("\"", "");
            if (true == File.Exists(l_strOutfile))
            {
               string l_strTempoutfile = p_oWorkExecReq.outfile.Replace("\"", "") + DateTime.Now.Ticks + ".append";

               JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_strTempoutfile);
               // OpenWrite opens without truncating, and seeking to the end makes the copy append
               // after the existing content.
               using (var destination = File.OpenWrite(l_strOutfile))
               {
                  destination.Seek(0, SeekOrigin.End);
                  using (var source = File.OpenRead(l_strTempoutfile))
                  {
                     source.CopyTo(destination);
                  }
               }

               File.Delete(l_strTempoutfile);
            }
            else
            {
               JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), p_oWorkExecReq.outfile.Replace("\"", ""));
            }

         }
         else
         {
            JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), p_oWorkExecReq.outfile.Replace("\"", ""));
         }

         return l_oRepPub;
      }

      //print file
      private void m_printfile(String p_strDataFile)
      {
         //Get Printer name stored in config file
         String l_strPrinterStored = m_oTools.getApifmtPrinter();
         // The result is written to a temporary PDF with a GUID name in the temp folder. The
         // finally block deletes it whether or not printing succeeds.
         String l_strFile = System.IO.Path.GetTempPath() + Guid.NewGuid() + "_file.pdf";
         try
         {
            JsonHelpers.UnzipInFile(Convert.FromBase64String(p_strDataFile), l_strFile);

            // The configured printer value "none", compared case-sensitively, selects the system
            // default printer through a new PrinterSettings instance.
            if (0 == String.Compare(l_strPrinterStored, "none"))
            {
               PrinterSettings l_printersettings = new PrinterSettings();
               l_strPrinterStored = l_printersettings.PrinterName;
            }

            Printer l_printer = new Printer();
            l_printer.SendFileToPrinter(l_strFile,
                                        l_strPrinterStored);

            return;
         }
         catch (Exception p_err)
         {
            // Printing failures are rethrown as a plain Exception carrying only the message.
            throw new Exception(p_err.Message);
         }
         finally
         {
            if (true == File.Exists(l_strFile))
            {
               File.Delete(l_strFile);
            }
         }
      }

      //open pdf work
      private static void m_OpenPdfWork(string p_strExe, string p_strFile)
      {
         try
         {
            Process l_p = null;

            // A configured viewer program is started with the file path as its argument. The value
            // "none" opens the file through its shell association with the "open" verb instead.
            if (0 != String.Compare(p_strExe, "none"))
            {
               l_p = Process.Start(p_strExe, p_strFile);
            }
            else
            {
               ProcessStartInfo l_ps = new ProcessStartInfo();
               l_ps.UseShellExecute = true;
               l_ps.Verb = "open";
               l_ps.FileName = p_strFile;
               l_p = Process.Start(l_ps);
            }

            // Process.Start can return null when the shell hands the file to an already running
            // program. The method then returns at once and leaves the temporary file in place.
            if (null == l_p)
            {
               return;
            }

            // Waits for the viewer to exit, then deletes the temporary file. This runs on a
            // background thread, so the caller is not blocked.
            l_p.WaitForExit();

            if (true == File.Exists(p_strFile))
            {
               File.Delete(p_strFile);
            }
         }
         catch (Exception p_err)
         {
            // An exception escaping a thread body would end the process, so failures here are
            // written to the Application event log as Information entries instead of being thrown.
            using (EventLog myLog = new EventLog("Application"))
            {
               myLog.Source = "Application";
               myLog.WriteEntry("OpenPdfWork Error [" + p_err.Message + "]", EventLogEntryType.Information);
            }
         }
      }

      //open pdf file
      private void m_openpdf(String p_strDataFile)
      {
         try
         {
            // The file is unzipped on the calling thread, so decoding errors still reach the
            // caller. Only the viewer launch and the wait run on the background thread.
            string l_strExe = m_oTools.getApifmtPdfViewer(); //pdf consualtation software path
            string l_strFile = Path.GetTempPath() + Guid.NewGuid() + "_file.pdf";
            JsonHelpers.UnzipInFile(Convert.FromBase64String(p_strDataFile), l_strFile);

            //call thread to avoid locking calling application
            new Thread(() =>
            {
               // IsBackground means this thread does not keep the process alive when the
               // application exits.
               m_OpenPdfWork(l_strExe,
                             l_strFile);
            })
            { IsBackground = true }.Start();
         }
         catch (Exception p_err)
         {
            throw new Exception(p_err.Message);
         }
      }

      //Database separator
      public Public.OdbcTextSeparatorRep OdbcTextSeparator(string serverUrl)
      {
         try
         {
            // No request is sent; after the token check the separator is always ";".
            TokenChecking();

            Public.OdbcTextSeparatorRep lRrep = new Public.OdbcTextSeparatorRep();
            lRrep.separator = ";";

            return lRrep;
         }
         catch (Exception p_err)
         {
            throw new Exception(p_err.Message);
         }
      }

      //Execute apifmt work
      public WorkExecRep WorkExec(string serverUrl, WorkExecReq p_oWorkExecReq)
      {
         TokenChecking();

         WorkExecRep l_oRepPub = new WorkExecRep();

         //Request variables
         ApifmtPostWorkReq l_oApifmtPostWorkReq = new ApifmtPostWorkReq();

         string l_strCode = "";

         String[] l_arrArgs = null;
         List<Public.ApifmtWorkType> l_WorkTypes = null;

         // The helper fills the request, the work code, the parsed arguments and the type list
         // through ref. It throws for unsupported works before anything is posted.
         m_WorkExecReqToApifmtPostWorkReq(serverUrl, p_oWorkExecReq, ref l_oApifmtPostWorkReq, ref l_strCode, ref l_arrArgs, ref l_WorkTypes);

         Internal.ApifmtPostWorkSyncRep l_oRepApifmtPostWorkSync = null;

         //Serialisation de la requete.
         String l_strData = m_oJsonSerializer.Serialize(l_oApifmtPostWorkReq);

         // Same synchronous-or-asynchronous rule as GenericWorkExec: a null file, or a file under
         // 10,240 characters, uses the synchronous endpoint while fewer than 20 such posts are
         // running.
         if ((null == l_oApifmtPostWorkReq.file && m_iApifmtNbrSyncRun < 20) ||
                 (null != l_oApifmtPostWorkReq.file && l_oApifmtPostWorkReq.file.Length < 10240 && m_iApifmtNbrSyncRun < 20))
         {
            Interlocked.Increment(ref m_iApifmtNbrSyncRun);
            try
            {
               String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtpostworksync", l_strData, this.Token);
               l_oRepApifmtPostWorkSync = m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkSyncRep>(l_strResponse);
            }
            finally
            {
               Interlocked.Decrement(ref m_iApifmtNbrSyncRun);
            }
         }
         else
         {
            //Post work
            String l_strResponse = SendRequest(serverUrl + "/DTS/apifmtpostwork", l_strData, this.Token);
            //Deserialisation de la reponse.
            Internal.ApifmtPostWorkRep l_oRepApifmt = m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkRep>(l_strResponse);
            if (0 != l_oRepApifmt.error.number)
            {
               throw new Exception(l_oRepApifmt.error.description);
            }

            //Follow Post Work
            ApifmtFollowWorkReq l_oFollowRepApifmt = new ApifmtFollowWorkReq();
            l_oFollowRepApifmt.idreq = l_oRepApifmt.idreq;
            l_strData = m_oJsonSerializer.Serialize(l_oFollowRepApifmt);

            Int32 l_iStepFmtTimeout = 1;
            Int32 l_iApifmtBaseTimeTry = m_oTools.getApifmtBaseTimeTry();
            Int32 l_iTimeSpendToTryFmt = 0;
            while (true)
            {
               Thread.Sleep(l_iStepFmtTimeout * l_iApifmtBaseTimeTry * 1000);//php request duration

               l_strResponse = SendRequest(serverUrl + "/DTS/apifmtfollowwork", l_strData, this.Token);
               Internal.ApifmtFollowWorkRep l_oRepFmtWkr = m_oJsonSerializer.Deserialize<Internal.ApifmtFollowWorkRep>(l_strResponse);
               if (0 != l_oRepFmtWkr.error.number && 3 != l_oRepFmtWkr.error.number)
               {
                  throw new Exception(l_oRepFmtWkr.error.description);
               }
               if (2 == l_oRepFmtWkr.status ||
                        3 == l_oRepFmtWkr.status)
               {
                  l_oRepApifmtPostWorkSync = new Internal.ApifmtPostWorkSyncRep();
                  l_oRepApifmtPostWorkSync.file = l_oRepFmtWkr.file;
                  l_oRepApifmtPostWorkSync.error = new Internal.Erreur();
                  l_oRepApifmtPostWorkSync.error.number = l_oRepFmtWkr.error.number;
                  l_oRepApifmtPostWorkSync.error.description = l_oRepFmtWkr.error.description;
                  l_oRepApifmtPostWorkSync.trace = l_oRepFmtWkr.trace;
                  break;
               }
               l_iTimeSpendToTryFmt += l_iStepFmtTimeout * l_iApifmtBaseTimeTry;
               if (l_iTimeSpendToTryFmt > m_oTools.getApifmtResponseTimeout())
               {
                  throw new Exception("Apifmt timeout.");
               }

               l_iStepFmtTimeout++;
            }

         }

         l_oRepPub.trace = l_oRepApifmtPostWorkSync.trace;

         if (0 != l_oRepApifmtPostWorkSync.error.number)
         {
            throw new Exception("Error : [" + l_oRepApifmtPostWorkSync.error.description + "]" +
                                ((!String.IsNullOrEmpty(l_oRepApifmtPostWorkSync.trace)) ?
                                 " Trace : [" + l_oRepApifmtPostWorkSync.trace + "]" : ""));
         }

         if (l_strCode == "REMITTANCESLIP" || l_strCode == "BORDEREAU")
         {
            // V OU I OU VL OU IL
            if (l_arrArgs[3] == "V" || l_arrArgs[3] == "VL")
            {
               m_openpdf(l_oRepApifmtPostWorkSync.file);
            }
            else
            if (l_arrArgs[3] == "I" || l_arrArgs[3] == "IL")
            {
               m_printfile(l_oRepApifmtPostWorkSync.file);
            }
            else
            //Unzip files for local generation
            {
               JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[1].Replace("\"", ""));
            }
            return l_oRepPub;
         }

         if (l_strCode == "PREPA")
         {
            // PREPA results may hold several files, so UnzipInFiles unpacks them to the target
            // given by the second argument.
            JsonHelpers.UnzipInFiles(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[1].Replace("\"", ""));

            return l_oRepPub;
         }

         if (l_strCode == "DELREJET" || l_strCode == "DELSIGNE")
         {
            JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[1].Replace("\"", ""));

            return l_oRepPub;
         }

         // Output goes to the second argument, appending through a temporary ".append" file when
         // concatdata is set and the file exists, as in GenericWorkExec.
         if (l_strCode == "BCP_GEN_CERG" || l_strCode == "CONV_FMT_CERG")
         {
            if (true == p_oWorkExecReq.concatdata)
            {
               string l_strOutfile = l_arrArgs[1].Replace("\"", "");
               if (true == File.Exists(l_strOutfile))
               {
                  string l_strTempoutfile = l_arrArgs[1].Replace("\"", "") + DateTime.Now.Ticks + ".append";

                  JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_strTempoutfile);
                  using (var destination = File.OpenWrite(l_strOutfile))
                  {
                     destination.Seek(0, SeekOrigin.End);
                     using (var source = File.OpenRead(l_strTempoutfile))
                     {
                        source.CopyTo(destination);
                     }
                  }

                  File.Delete(l_strTempoutfile);
               }
               else
               {
                  JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[1].Replace("\"", ""));
               }

            }
            else
            {
               JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[1].Replace("\"", ""));
            }

            return l_oRepPub;
         }

         if (l_strCode == "BCP_SOLDE")
         {
            JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[1].Replace("\"", ""));

            return l_oRepPub;
         }

         if (l_strCode == "UPDATEFILE")
         {
            // UPDATEFILE takes its output path from the sixth argument.
            JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[5].Replace("\"", ""));
            return l_oRepPub;
         }

         // For v5 works, the HAA, HKD, HTD and HPD visualisation codes unpack to the fourth
         // argument. The other v5 works pick the mode from the third argument and write to the
         // fourth.
         if (-1 != l_WorkTypes.FindIndex(t => t.code == 5))//EDS API v5
         {
            if (l_strCode == "HAA_VISU" ||
                  l_strCode == "HKD_VISU" ||
                  l_strCode == "HTD_VISU" ||
                  l_strCode == "HPD_VISU")
            {
               JsonHelpers.UnzipInFiles(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[3].Replace("\"", ""));

               return l_oRepPub;
            }

            if (l_strCode == "ODBC_TXT_VISU" || l_strCode == "SQL_FORMULA_VISU" || l_strCode == "SQL_TABLES_VISU")
            {
               switch (l_strCode)
               {
                  case "SQL_FORMULA_VISU":
                  case "SQL_TABLES_VISU":
                     {
                        if (l_arrArgs[2] == "V" || l_arrArgs[2] == "VL")
                        {
                           m_openpdf(l_oRepApifmtPostWorkSync.file);
                        }
                        else
                        if (l_arrArgs[2] == "I" || l_arrArgs[2] == "IL")
                        {
                           m_printfile(l_oRepApifmtPostWorkSync.file);
                        }
                        //Unzip files 
                        else
                        {
                           JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[3].Replace("\"", ""));
                        }
                     }
                     break;

                  case "ODBC_TXT_VISU":
                     {
                        if (l_arrArgs[2] == "V" || l_arrArgs[2] == "VL")
                        {
                           m_openpdf(l_oRepApifmtPostWorkSync.file);
                        }
                        else
                        if (l_arrArgs[2] == "I" || l_arrArgs[2] == "IL")
                        {
                           m_printfile(l_oRepApifmtPostWorkSync.file);
                        }
                        //Unzip files 
                        else
                        {
                           JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[3].Replace("\"", ""));
                        }
                     }
                     break;
               }
               return l_oRepPub;
            }

            //V OU I OU VL OU IL
            if (l_arrArgs[2] == "V" || l_arrArgs[2] == "VL")
            {
               m_openpdf(l_oRepApifmtPostWorkSync.file);
            }
            else
            if (l_arrArgs[2] == "I" || l_arrArgs[2] == "IL")
            {
               m_printfile(l_oRepApifmtPostWorkSync.file);
            }
            else
            //Unzip files for local generation
            {
               JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_arrArgs[3].Replace("\"", ""));
            }
         }
         else
         if (-1 != l_WorkTypes.FindIndex(t => t.code == 7))//EDS API v6
         {
            // The second argument must name an existing file, which gets UnzipInFiles, or an
            // existing folder, which gets UnzipInDirectory. If it is neither, the method throws
            // after the work has already run on the server.
            if (l_strCode.StartsWith("FLUX_5_") || l_strCode.StartsWith("ACMT024_SEPAMAIL_"))
            {
               String l_strFile = l_arrArgs[1].Replace("\"", "");
               if (true == File.Exists(l_strFile))
               {
                  JsonHelpers.UnzipInFiles(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_strFile);
               }
               else
               {
                  if (true == Directory.Exists(l_strFile))
                  {
                     JsonHelpers.UnzipInDirectory(Convert.FromBase64String(l_oRepApifmtPostWorkSync.file), l_strFile);
                  }
                  else
                  {
                     throw new Exception("[" + l_strFile + "] is not a file or directory.");
                  }
               }

               return l_oRepPub;
            }
            else
            {
               throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }
         }
         else
         {
            throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
         }

         return l_oRepPub;
      }

      //Update Sage.fcs.client.dll.config file
      public void SetConfigFile(ConfigFileReq p_oReq)
      {
         // Opens the configuration file of the file this assembly was loaded from. Each setting
         // indexer returns null for a missing key, so every key written here must already exist or
         // a NullReferenceException is thrown.
         Configuration c = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
         AppSettingsSection l_sys = (AppSettingsSection)c.GetSection("appSettings");
         l_sys.Settings["securitylevel"].Value = p_oReq.securitylevel;
         l_sys.Settings["http_servicehost_SCASServer"].Value = p_oReq.http_servicehost_SCASServer;
         l_sys.Settings["https_servicehost_SCASServer"].Value = p_oReq.https_servicehost_SCASServer;
         l_sys.Settings["http_servicehost_SCDTSServer"].Value = p_oReq.http_servicehost_SCDTSServer;
         l_sys.Settings["https_servicehost_SCDTSServer"].Value = p_oReq.https_servicehost_SCDTSServer;
         l_sys.Settings["http_servicehost_SCPSServer"].Value = p_oReq.http_servicehost_SCPSServer;
         l_sys.Settings["https_servicehost_SCPSServer"].Value = p_oReq.https_servicehost_SCPSServer;
         l_sys.Settings["AutoGenerateCertificate"].Value = p_oReq.autogeneratecertificate;
         l_sys.Settings["SerialNumber"].Value = p_oReq.serialnumber;
         l_sys.Settings["ApifmtResponseTimeout"].Value = p_oReq.apifmtresponsetimeout;
         l_sys.Settings["ApifmtBaseTimeTry"].Value = p_oReq.apifmtbasetimetry;
         l_sys.Settings["ApifmtPdfViewer"].Value = p_oReq.apifmtpdfviewer;
         l_sys.Settings["ApifmtPrinter"].Value = p_oReq.apifmtprinter;

         // Modified mode writes only the changed settings. The static cached certificate is not
         // reset here, so a new serial number takes effect only once no certificate is cached.
         c.Save(ConfigurationSaveMode.Modified);
      }
   }
}
