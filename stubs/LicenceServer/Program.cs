// Stand-in for the licence server that LicenceUtils.GetLicenceFromServer asks, which can't be had
// here. It answers GetLicence requests with the JSON that LicenceResponse reads, echoing the
// request's user, pc, app and opt fields, and always refuses the licence; any other path gets 404.
// Start: mono LicenceServer.exe <port>   (it listens on 127.0.0.1 only, until it is stopped)
using System;
using System.Collections.Specialized;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace LicenceServer
{
    [DataContract]
    internal class Response
    {
        [DataMember(Order = 0)] public string User;
        [DataMember(Order = 1)] public string PC;
        [DataMember(Order = 2)] public string Module;
        [DataMember(Order = 3)] public string Options;
        [DataMember(Order = 4)] public string Licence;
    }

    internal static class Program
    {
        private const string C_Refusal = "ERROR:Request invalid";

        private static void Main(string[] args)
        {
            string sPrefix = string.Format("http://127.0.0.1:{0}/", int.Parse(args[0]));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(sPrefix);
            listener.Start();
            Console.WriteLine("Licence server stand-in listening on " + sPrefix);
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(Response));
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                using (HttpListenerResponse res = ctx.Response)
                {
                    if (!ctx.Request.Url.AbsolutePath.EndsWith("/GetLicence"))
                    {
                        res.StatusCode = (int)HttpStatusCode.NotFound;
                        continue;
                    }
                    NameValueCollection q = ctx.Request.QueryString;
                    res.ContentType = "application/json";
                    ser.WriteObject(res.OutputStream, new Response
                    {
                        User = q["user"] ?? "",
                        PC = q["pc"] ?? "",
                        Module = q["app"] ?? "",
                        Options = q["opt"] ?? "",
                        Licence = C_Refusal
                    });
                }
            }
        }
    }
}
