// Stand-in for CoreNet, the maker's network library, which is not to be had. It talks plain HTTP
// to the server named by the environment variable PACT_SERVER (default http://localhost:5080/);
// the address that pact passes is a hidden-string placeholder and is not used.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using CoreSYS;

namespace CoreNet
{
    /// <summary>
    /// 网络请求
    /// </summary>
    public class NetREQ
    {
        internal static readonly System.Net.Http.HttpClient Http = new System.Net.Http.HttpClient();

        public NetREQ(string address)
        {
        }

        internal static string Server()
        {
            return Environment.GetEnvironmentVariable("PACT_SERVER") ?? "http://localhost:5080/";
        }

        /// <summary>
        /// POSTs msg as UTF-8 text; answers the reply's text, or null when no server answers or
        /// it answers an error status. The two flags are not used by this stand-in.
        /// </summary>
        public S Send(S msg, bool wait, bool compress)
        {
            try
            {
                StringContent content = new StringContent((string)msg, Encoding.UTF8);
                using (HttpResponseMessage reply = Http.PostAsync(Server(), content).GetAwaiter().GetResult())
                {
                    if (!reply.IsSuccessStatusCode)
                        return null;
                    return (S)reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class HttpClient
    {
        /// <summary>
        /// PUTs the file to the server's iis/name; true when stored. Never throws.
        /// </summary>
        public static bool IIS(string name, string file)
        {
            try
            {
                ByteArrayContent content = new ByteArrayContent(File.ReadAllBytes(file));
                string url = NetREQ.Server() + "iis/" + Uri.EscapeDataString(name);
                using (HttpResponseMessage reply = NetREQ.Http.PutAsync(url, content).GetAwaiter().GetResult())
                {
                    return reply.IsSuccessStatusCode;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
