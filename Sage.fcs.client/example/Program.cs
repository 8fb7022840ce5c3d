// Example: points Sage.fcs.client at a sign-in server on 127.0.0.1:PORT, signs in and prints the workgroups.
// Usage: mono Sage.fcs.client.Example.exe PORT USER PASSWORD
//        mono Sage.fcs.client.Example.exe --dialog PORT    (opens the client's login dialog)
using System;
using System.Linq;
using Sage.fcs.client;
using Sage.fcs.client.Public;

static class Program
{
    static void Main(string[] args)
    {
        bool l_bDialog = args[0] == "--dialog";
        string l_strUrl = "http://127.0.0.1:" + args[l_bDialog ? 1 : 0];
        SageFcsClient l_oClient = new SageFcsClient();
        l_oClient.SetConfigFile(new ConfigFileReq
        {
            securitylevel = "http", http_servicehost_SCASServer = l_strUrl, http_servicehost_SCPSServer = l_strUrl, http_servicehost_SCDTSServer = l_strUrl,
            https_servicehost_SCASServer = "", https_servicehost_SCPSServer = "", https_servicehost_SCDTSServer = "", autogeneratecertificate = "true",
            serialnumber = "", apifmtresponsetimeout = "900", apifmtbasetimetry = "2", apifmtpdfviewer = "none", apifmtprinter = "none",
        });
        if (l_bDialog)
        {
            l_oClient.DoLoginForm(LoginProductID.XCS, "1.0", "Example", LanguageID.English);
            Console.WriteLine(l_oClient.Token == null ? "Not signed in." : "Signed in.");
            return;
        }

        WorkgroupListRep l_oWorkgroups = (WorkgroupListRep)l_oClient.WorkgroupList();
        try
        {
            l_oClient.DoLogin(new LoginReq { mode = LoginMode.STANDARD_AUTH, workgroup = l_oWorkgroups.selectedworkgroup, user = args[1], password = args[2] });
        }
        catch (Exception l_oEx)
        {
            // a refused sign-in (wrong user or password): the server's message, and exit code 1
            Console.WriteLine(l_oEx.Message);
            Environment.Exit(1);
        }
        Console.WriteLine("Signed in as " + args[1] + " in " + l_oWorkgroups.selectedworkgroup + ".");
        Console.WriteLine("Workgroups: " + string.Join(", ", ((object[])l_oWorkgroups.workgroups).Select(w => w.ToString())));
        l_oClient.Disconnect();
    }
}
