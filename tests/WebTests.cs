/*
 * Starts one LicenceServer.exe process under mono per test class on a free loopback port, also
 * picks a second free port where nothing listens, and hands both URLs to WebTests through xUnit's
 * class fixture. The tests check how licence requests are built and encrypted, what the server
 * answers, how JSONUtils reports success, HTTP errors and connection failures, and how Json
 * serialises a LicenceResponse.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the licence server stand-in (stubs/LicenceServer) on a free port of 127.0.0.1.
    /// </summary>
    public sealed class LicenceServerFixture : IDisposable
    {
        private readonly Process _pServer;

        public string FUrl { get; }
        public string FClosedUrl { get; }

        private static int FreePort()
        {
            // Port 0 makes the system choose a free port, which is read back and released.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int iPort = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return iPort;
        }

        public LicenceServerFixture()
        {
            int iPort = FreePort();
            FUrl = string.Format("http://127.0.0.1:{0}/", iPort);
            // No process is started on this second port, so requests to it fail to connect.
            FClosedUrl = string.Format("http://127.0.0.1:{0}/", FreePort());
            string sExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicenceServer.exe");
            _pServer = Process.Start(new ProcessStartInfo("mono", "\"" + sExe + "\" " + iPort) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocking until the server's first output line means no test connects before it
            // listens.
            _pServer.StandardOutput.ReadLine();     // "listening on ..."
        }

        public void Dispose()
        {
            _pServer.Kill();
            _pServer.Dispose();
        }
    }

    /// <summary>
    /// Licence server, JSON and web text.
    /// </summary>
    public class WebTests : TestEnv, IClassFixture<LicenceServerFixture>
    {
        private readonly LicenceServerFixture _server;

        public WebTests(LicenceServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void GetLicenceFromServer_AsksTheServerAndGetsItsRefusal()
        {
            // Argument order is server, user, pc, options, crc, app.
            string sUrl = LicenceUtils.GetLicenceRequest(_server.FUrl, "user1", "PC1", "10100", "CRC", "ES-Reports");
            Assert.Equal("ERROR:Request invalid", LicenceUtils.GetLicenceFromServer(sUrl, null));
        }

        [Fact]
        public void GetLicenceRequest_EncryptsEachFieldForAServerAddressEndingInSlashOrC()
        {
            Assert.Equal("", LicenceUtils.GetLicenceRequest("", "u", "p", "o", "c", "a"));
            // An address ending neither in a slash nor in c gives no request; one ending in a
            // slash gets GetLicence without a second slash.
            Assert.Equal("", LicenceUtils.GetLicenceRequest("http://server/licence", "u", "p", "o", "c", "a"));
            Assert.StartsWith("http://server/GetLicence?user=", LicenceUtils.GetLicenceRequest("http://server/", "u", "p", "o", "c", "a"));

            string sUrl = LicenceUtils.GetLicenceRequest("http://server/lic", "user1", "PC1", "10100", "CRC", "ES-Reports");
            Assert.StartsWith("http://server/lic/GetLicence?", sUrl);
            string[][] pFields = sUrl.Split('?')[1].Split('&').Select(s => s.Split('=')).ToArray();
            // The query order differs from the argument order: app comes third and the options
            // fifth.
            Assert.Equal(new[] { "user", "pc", "app", "crc", "opt", "encoded" }, pFields.Select(f => f[0]));
            // The first five values decrypt back to the inputs; encoded is a plain flag.
            Assert.Equal(new[] { "user1", "PC1", "ES-Reports", "CRC", "10100" }, pFields.Take(5).Select(f => LicenceUtils.GetDecryptedString(f[1])));
            Assert.Equal("1", pFields[5][1]);
        }

        [Fact]
        public async Task JSONUtils_GivesTheBodyOn200AndTheErrorOtherwise()
        {
            string sUrl = _server.FUrl + "GetLicence?user=u1&app=a1";
            Assert.True(JSONUtils.GetWebResponseFromServer(sUrl, out string sBody, out string sError));
            Assert.Equal("", sError);
            LicenceResponse lr = Json.Deserialize<LicenceResponse>(sBody);
            // The server echoes user and app, leaves the rest empty and puts its refusal in the
            // Licence field.
            Assert.Equal(new[] { "u1", "", "a1", "", "ERROR:Request invalid" }, new[] { lr.User, lr.PC, lr.Module, lr.Options, lr.Licence });
            Assert.Equal(sBody, JSONUtils.GetWebResponse(sUrl));
            Assert.Equal(sBody, await JSONUtils.GetWebResponseAsync(sUrl));

            Assert.False(JSONUtils.GetWebResponseFromServer(_server.FUrl + "other", out sBody, out sError));
            Assert.Equal("", sBody);
            // A non-200 status gives false, an empty body and the status name and description in
            // the error.
            Assert.Equal("Error code: NotFound - Not Found", sError);
            Assert.Equal("", JSONUtils.GetWebResponse(_server.FUrl + "other"));
            Assert.Equal("", await JSONUtils.GetWebResponseAsync(_server.FUrl + "other"));

            Assert.False(JSONUtils.GetWebResponseFromServer(_server.FClosedUrl, out sBody, out sError));
            // A refused connection also gives a non-empty error, and empty or null URLs fail
            // without throwing.
            Assert.NotEqual("", sError);
            Assert.Equal("", JSONUtils.GetWebResponse(_server.FClosedUrl));
            Assert.False(JSONUtils.GetWebResponseFromServer("", out sBody, out sError));
            Assert.Equal("", JSONUtils.GetWebResponse(null));
        }

        [Fact]
        public void Json_RoundTripsALicenceResponse()
        {
            LicenceResponse lr = new LicenceResponse { User = "u", PC = "p\"c", Module = "m", Options = "10", Licence = "OK" };
            string sJson = Json.Serialize(lr);
            // Properties come out in the order User, PC, Module, Options, Licence, with the quote
            // in PC escaped.
            Assert.Equal("{\"User\":\"u\",\"PC\":\"p\\\"c\",\"Module\":\"m\",\"Options\":\"10\",\"Licence\":\"OK\"}", sJson);
            LicenceResponse lr2 = Json.Deserialize<LicenceResponse>(sJson);
            Assert.Equal(new[] { "u", "p\"c", "m", "10", "OK" }, new[] { lr2.User, lr2.PC, lr2.Module, lr2.Options, lr2.Licence });
            // Null serialises to an empty string, and an empty string deserialises to null.
            Assert.Equal("", Json.Serialize(null));
            Assert.Null(Json.Deserialize<LicenceResponse>(""));
        }
    }
}
