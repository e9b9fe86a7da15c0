using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using RocketLauncher.Tests.Utils;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.WebService;
using Xunit;

namespace RocketLauncher.Tests.Frontends
{
    /// <summary>
    /// The service is hosted the way BaseServer.startServer hosts it (REST endpoint, WebHttpBinding),
    /// on a free port of 127.0.0.1: startServer itself doesn't run under Mono, whose
    /// System.ServiceModel lacks MetadataExporter.PolicyVersion named in its SOAP branch. The POST
    /// echo doesn't answer under Mono's WCF.
    /// </summary>
    public class WebServiceTests : TempDir
    {
        [Fact]
        public void ServesTheCurrentPluginsSystemsAndGamesAndEchoes()
        {
            Write("Databases/RocketLauncherUI.xml", "<systems><system name=\"NES\"/><system name=\"MAME\"/></systems>");
            Write("Databases/NES/NES.xml", "<menu><game name=\"zelda\"/><game name=\"metroid\"/></menu>");
            DatabasePlugin plugin = DatabasePluginManager.getPluginByName("RocketLauncherUI");
            plugin.setFrontendFilePath(Write("RocketLauncherUI.exe", ""));
            DatabasePluginManager.setCurrentDatabasePlugin(plugin);

            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/RocketLauncherService";
            free.Stop();
            WebServiceHost host = new WebServiceHost(typeof(RocketLauncherServiceImpl), new Uri(url));
            host.AddServiceEndpoint(typeof(RocketLauncherService), new WebHttpBinding(), "");
            host.Open();
            try
            {
                WebClient client = new WebClient();
                // Mono adds "__type" members, .NET doesn't.
                string systems = Regex.Replace(client.DownloadString(url + "/GetSystemsList"), "\"__type\":\"[^\"]*\",", "");
                Assert.Equal("{\"GetSystemsListResult\":{\"List\":[{\"name\":\"NES\"},{\"name\":\"MAME\"}]}}", systems);
                // The plugin's order (sorted); a system without a database has no games.
                Assert.Equal("{\"GetGamesListResult\":\"metroid|zelda\"}", client.DownloadString(url + "/GetGamesList/system/NES"));
                Assert.Equal("{\"GetGamesListResult\":\"\"}", client.DownloadString(url + "/GetGamesList/system/MAME"));
                Assert.Equal("\"Received Get with hi\"", client.DownloadString(url + "/Get?text=hi"));
            }
            finally
            {
                host.Close();
            }
        }
    }
}
