// Stand-in for the SMS gateway, a device that is not rebuilt: it writes the phone and the code on
// the console and keeps the last code sent to each phone.
using System;
using System.Collections.Concurrent;

namespace LWFileServer
{
    public class Sms
    {
        private readonly ConcurrentDictionary<string, string> sent = new ConcurrentDictionary<string, string>();

        public void Send(string phone, string code)
        {
            Console.WriteLine("SMS " + phone + ": " + code);
            sent[phone] = code;
        }

        /// <summary>
        /// 最后发到该手机的验证码
        /// </summary>
        public string LastCode(string phone)
        {
            string code;
            return sent.TryGetValue(phone, out code) ? code : null;
        }
    }
}
