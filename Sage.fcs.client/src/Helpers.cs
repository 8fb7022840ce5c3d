// Written from their callers (SageFcsClientRequestBuilder): file packing for the conversion requests (one file is
// gzipped, several go in a zip archive), printing through the system spooler, and the self-made encryption
// certificate used when AutoGenerateCertificate is on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Sage.fcs.client
{
    internal static class JsonHelpers
    {
        public static byte[] Zip(byte[] p_Data)
        {
            using (MemoryStream l_oOut = new MemoryStream())
            {
                using (GZipStream l_oZip = new GZipStream(l_oOut, CompressionMode.Compress)) l_oZip.Write(p_Data, 0, p_Data.Length);
                return l_oOut.ToArray();
            }
        }

        public static void UnzipInFile(byte[] p_Data, string p_strFile)
        {
            using (GZipStream l_oZip = new GZipStream(new MemoryStream(p_Data), CompressionMode.Decompress))
            using (FileStream l_oFile = File.Create(p_strFile)) l_oZip.CopyTo(l_oFile);
        }

        // Returns the path of a temporary archive holding the files, or "" when there are none.
        public static string ZipInFile(List<string> p_Files)
        {
            if (p_Files.Count == 0) return "";
            string l_strArchive = Path.GetTempFileName();
            using (ZipArchive l_oZip = new ZipArchive(File.Create(l_strArchive), ZipArchiveMode.Create))
                foreach (string l_strFile in p_Files)
                    using (Stream l_oEntry = l_oZip.CreateEntry(Path.GetFileName(l_strFile)).Open())
                    using (FileStream l_oIn = File.OpenRead(l_strFile)) l_oIn.CopyTo(l_oEntry);
            return l_strArchive;
        }

        // The archive's files go beside the given file.
        public static void UnzipInFiles(byte[] p_Data, string p_strFile) => UnzipInDirectory(p_Data, Path.GetDirectoryName(Path.GetFullPath(p_strFile)));

        public static void UnzipInDirectory(byte[] p_Data, string p_strDirectory)
        {
            using (ZipArchive l_oZip = new ZipArchive(new MemoryStream(p_Data), ZipArchiveMode.Read))
                foreach (ZipArchiveEntry l_oEntry in l_oZip.Entries)
                    using (Stream l_oIn = l_oEntry.Open())
                    using (FileStream l_oOut = File.Create(Path.Combine(p_strDirectory, l_oEntry.Name))) l_oIn.CopyTo(l_oOut);
        }
    }

    internal class Printer
    {
        public void SendFileToPrinter(string p_strFile, string p_strPrinter)
        {
            using (Process l_p = Process.Start("lpr", "-P \"" + p_strPrinter + "\" \"" + p_strFile + "\""))
            {
                l_p.WaitForExit();
                if (l_p.ExitCode != 0) throw new Exception("Printing on " + p_strPrinter + " failed.");
            }
        }
    }

    internal class FcsEncryptionCertificateFactory
    {
        // Makes a self-signed RSA certificate holding its private key, once; an existing one is kept.
        public bool Create(ref X509Certificate2 p_oCert)
        {
            if (p_oCert != null) return true;
            RSACryptoServiceProvider l_oKey = new RSACryptoServiceProvider(2048);
            Mono.Security.X509.X509CertificateBuilder l_oBuilder = new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(), IssuerName = "CN=Sage.fcs.client", SubjectName = "CN=Sage.fcs.client",
                NotBefore = DateTime.Now.AddDays(-1), NotAfter = DateTime.Now.AddYears(1), SubjectPublicKey = l_oKey, Hash = "SHA256",
            };
            // The PKCS#12 bundle only carries the pair into X509Certificate2; its password never leaves this method.
            Mono.Security.X509.PKCS12 l_oPfx = new Mono.Security.X509.PKCS12 { Password = "pfx" };
            l_oPfx.AddCertificate(new Mono.Security.X509.X509Certificate(l_oBuilder.Sign(l_oKey)));
            l_oPfx.AddPkcs8ShroudedKeyBag(l_oKey);
            p_oCert = new X509Certificate2(l_oPfx.GetBytes(), "pfx", X509KeyStorageFlags.Exportable);
            return p_oCert.HasPrivateKey;
        }
    }
}
