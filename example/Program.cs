/*
 * Registers the account named on the command line and logs it in: args[0] is the mail, and args[1]
 * is the password, sent as the lowercase hex MD5 of its UTF-8 bytes. The registration reply, the
 * login result and the user data are printed.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using CoreSYS;
using LWFileServer.Models;
using pact;

namespace example
{
    /// <summary>
    /// 注册并登录 MAIL PASSWORD 的账号；给出 xls 时再发一个输出请求
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ClientOp.init();
            ClientOp.conf.mail = args[0];
            ClientOp.conf.pasmd5 = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(args[1])));
            Console.WriteLine("RegUser: \"" + ClientOp.RegUser(ClientOp.conf.mail, ClientOp.conf.pasmd5, "") + "\"");
            UserDat ud;
            Console.WriteLine("isLogin: " + ClientOp.isLogin(out ud));
            Console.WriteLine(JsonOp.ToText(ud));
            if (args.Length > 2)
            {
                // args[2] is both the xls path and the only entry of the file list.
                xlsout r = ClientOp.SendXlsRequest(args[2], new List<string> { args[2] }, ClientOp.conf.mail, ClientOp.conf.pasmd5, "", "xlsx", "1");
                Console.WriteLine(JsonOp.ToText(r));
            }
        }
    }
}
