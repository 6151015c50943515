/*
 * Fetches text from a URL with the current user's default credentials and returns it as a string.
 * GetWebResponseFromServer reports the HTTP status or the exception text through an out parameter.
 * GetWebResponse and GetWebResponseAsync turn every failure into an empty string and strip
 * surrounding double quotes from the body. The three methods share no state, and each builds its
 * own request.
 */
using System;
using System.IO;
using System.Net;

namespace Utilities
{
    public static class JSONUtils
    {
        /// <summary>
        /// reads the response of a web resource
        /// </summary>
        /// <param name="sUrl">url to resource that has some kind of text or html or xml in it</param>
        /// <param name="sResponse"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        public static bool GetWebResponseFromServer(string sUrl, out string sResponse, out string sError)
        {
            // Both out values are reset first, so the caller sees "" in whichever one the path
            // below does not fill.
            sResponse = "";
            sError = "";

            if (sUrl == null || sUrl == "")
            {
                return false;
            }

            // Creation sits outside the try, so a malformed or unsupported URL throws to the
            // caller instead of filling sError.
            WebRequest request = WebRequest.Create(sUrl);
            request.Credentials = CredentialCache.DefaultCredentials;

            try
            {
                using (WebResponse httpWebResponse = request.GetResponse())
                {
                    // The cast assumes an HTTP or HTTPS URL. Another scheme such as file: gives a
                    // different response type, so the cast throws and the general catch below
                    // reports the full exception text.
                    HttpWebResponse httpResponse = (HttpWebResponse)httpWebResponse;
                    if (httpResponse.StatusCode != HttpStatusCode.OK)
                    {
                        sError += $@"Error code: {httpResponse.StatusCode}";
                        sError += " - ";
                        sError += httpResponse.StatusDescription;
                        return false;
                    }

                    using (StreamReader httpWebStreamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        sResponse += httpWebStreamReader.ReadToEnd();
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                // For HTTP the framework throws a WebException on 4xx and 5xx statuses, so the
                // status text is normally built here. A timeout or name-resolution failure carries
                // no response, so ex.Response is null and only the message is kept.
                using (WebResponse httpWebResponse = ex.Response)
                {
                    HttpWebResponse httpResponse = httpWebResponse as HttpWebResponse;
                    if (httpResponse != null)
                    {
                        sError += $@"Error code: {httpResponse.StatusCode}";
                        sError += " - ";
                        sError += httpResponse.StatusDescription;
                    }
                    else
                    {
                        sError += ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                sError += ex.ToString();
            }

            return false;
        }

        /// <summary>
        /// reads the response of a web resource, returns an empty string on failure
        /// </summary>
        /// <param name="sUrl">url to resource that has some kind of text or html or xml in it</param>
        /// <returns></returns>
        public static string GetWebResponse(string sUrl)
        {
            if (sUrl == null || sUrl == "")
            {
                return "";
            }

            try
            {
                WebRequest request = WebRequest.Create(sUrl);
                request.Credentials = CredentialCache.DefaultCredentials;

                using (WebResponse httpWebResponse = request.GetResponse())
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)httpWebResponse;
                    if (httpResponse.StatusCode != HttpStatusCode.OK)
                    {
                        return "";
                    }

                    using (StreamReader httpWebStreamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        // Surrounding double quotes are trimmed, so a body that is a bare JSON
                        // string such as "abc" comes back as abc. An empty string is also what
                        // every failure returns, so the two cannot be told apart.
                        return httpWebStreamReader.ReadToEnd().Trim('"');
                    }
                }
            }
            catch { }
            return "";
        }

        public static async System.Threading.Tasks.Task<string> GetWebResponseAsync(string sUrl)
        {
            if (sUrl == null || sUrl == "")
            {
                return "";
            }

            try
            {
                WebRequest request = WebRequest.Create(sUrl);
                request.Credentials = CredentialCache.DefaultCredentials;

                // Only the wait for the response is asynchronous; the body is then read with a
                // blocking ReadToEnd.
                using (WebResponse httpWebResponse = await request.GetResponseAsync())
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)httpWebResponse;
                    if (httpResponse.StatusCode != HttpStatusCode.OK)
                    {
                        return "";
                    }

                    using (StreamReader httpWebStreamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        return httpWebStreamReader.ReadToEnd().Trim('"');
                    }
                }
            }
            catch { }
            return "";
        }

    }
}
