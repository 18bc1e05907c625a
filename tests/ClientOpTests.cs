using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using CoreNet;
using CoreSYS;
using LWFileServer;
using LWFileServer.Models;
using Xunit;

namespace pact.Tests
{
    /// <summary>
    /// Starts the stand-in server on a free loopback port, registers the account of the config
    /// file, and runs ClientOp.init() once, as a program would.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string Mail = "init@pact.cn";
        public const string Pas = "initpas1";
        public readonly StandInServer Server;
        public readonly UserDat InitUser;

        public ServerFixture()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            // The variable is set before anything is sent, because the registration below and
            // ClientOp.init() both need it to reach this server.
            Environment.SetEnvironmentVariable("PACT_SERVER", url);
            Server = new StandInServer(url, Path.Combine(Path.GetTempPath(), "pact-upload-" + Guid.NewGuid()));
            Server.Start();
            new NetREQ("").Send((S)(ClientOp.注册 + JsonOp.ToText(new RegDat(Mail, Pas))), true, false);
            // UserConfig.Read takes the account from str0 under RunPath, so this file must exist
            // before init() runs.
            using (FileStream file = File.Create(OSEnvironment.RunPath + "str0"))
                new XmlSerializer(typeof(UserConfig)).Serialize(file, new UserConfig { mail = Mail, pasmd5 = Pas });
            ClientOp.init();
            // The login completes only when loginIsOK turns true, so this waits for it for up to
            // 10 seconds. If it times out, InitUser holds whatever loginUser is, and
            // Init_logs_in_the_account_in_conf fails.
            Stopwatch watch = Stopwatch.StartNew();
            while (!ClientOp.loginIsOK && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(20);
            InitUser = ClientOp.loginUser;
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose a free port. It is read and released at once, so a later
            // listener can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Stop();
            File.Delete(OSEnvironment.RunPath + "str0");
        }
    }

    public class ClientOpTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture fixture;

        public ClientOpTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private static void Register(string mail, string pas)
        {
            Assert.Equal("", ClientOp.RegUser(mail, pas, "yqm"));
        }

        /// <summary>
        /// The wrong code "x"+code is tried first. TakeCode removes a code only when it matches, so
        /// the real code still completes the binding afterwards.
        /// </summary>
        private void Bind(string mail, string pas, string phone)
        {
            Assert.False(string.IsNullOrEmpty(ClientOp.Tel绑定验证(new Tel绑定验证 { mail = mail, pasmd5 = pas, Phone = phone })));
            string code = fixture.Server.Sms.LastCode(phone);
            Assert.Equal("验证码错误", ClientOp.Tel绑定完成(new Tel绑定完成 { mail = mail, pasmd5 = pas, Phone = phone, VerifyCode = "x" + code }));
            Assert.Equal("", ClientOp.Tel绑定完成(new Tel绑定完成 { mail = mail, pasmd5 = pas, Phone = phone, VerifyCode = code }));
        }

        [Fact]
        public void Init_logs_in_the_account_in_conf()
        {
            Assert.Equal(ServerFixture.Mail, fixture.InitUser.mail);
        }

        [Fact]
        public void IsLogin_tells_ok_wrong_password_and_no_server()
        {
            UserDat ud;
            ClientOp.conf.mail = ServerFixture.Mail;
            ClientOp.conf.pasmd5 = ServerFixture.Pas;
            // isLogin gives 1 for a matching password and 0 for a wrong one. It gives -1 when
            // nothing answers at the address.
            Assert.Equal(1, ClientOp.isLogin(out ud));
            ClientOp.conf.pasmd5 = "wrong1";
            Assert.Equal(0, ClientOp.isLogin(out ud));
            string url = Environment.GetEnvironmentVariable("PACT_SERVER");
            // A fresh free port has no listener. The old address is restored in finally so that
            // later tests still reach the server.
            Environment.SetEnvironmentVariable("PACT_SERVER", "http://127.0.0.1:" + ServerFixture.FreePort() + "/");
            try
            {
                Assert.Equal(-1, ClientOp.isLogin(out ud));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PACT_SERVER", url);
            }
        }

        [Fact]
        public void RegUser_then_GetUserDat_and_no_second_registration()
        {
            Register("reg@pact.cn", "regpas1");
            // The mail is refused even with a different password.
            Assert.Equal("邮箱已注册", ClientOp.RegUser("reg@pact.cn", "other1", ""));
            UserDat ud = ClientOp.GetUserDat("reg@pact.cn", "regpas1");
            Assert.True(ud.isOk);
            Assert.Equal("reg@pact.cn", ud.mail);
        }

        [Fact]
        public void UpPassWord_needs_the_old_password()
        {
            Register("pas@pact.cn", "paspas1");
            Assert.Equal("密码错误", ClientOp.UpPassWord("pas@pact.cn", "wrong1", "newpas1"));
            Assert.Equal("", ClientOp.UpPassWord("pas@pact.cn", "paspas1", "newpas1"));
            Assert.True(ClientOp.GetUserDat("pas@pact.cn", "newpas1").isOk);
        }

        [Fact]
        public void Tel绑定_binds_the_phone()
        {
            Register("tel@pact.cn", "telpas1");
            Bind("tel@pact.cn", "telpas1", "13800000001");
            Assert.Equal("13800000001", ClientOp.GetUserDat("tel@pact.cn", "telpas1").tel);
            // Completing the binding also stores the phone in ClientOp.conf.
            Assert.Equal("13800000001", ClientOp.conf.tel);
        }

        [Fact]
        public void Tel找回密码_resets_by_code()
        {
            Register("reset@pact.cn", "resetpas1");
            Bind("reset@pact.cn", "resetpas1", "13800000002");
            // A reset needs only the mail and the bound phone, not the password.
            Assert.False(string.IsNullOrEmpty(ClientOp.Tel找回密码验证(new Tel绑定验证 { mail = "reset@pact.cn", Phone = "13800000002" })));
            string code = fixture.Server.Sms.LastCode("13800000002");
            Assert.Equal("验证码错误", ClientOp.Tel找回密码成功(new Tel重置密码完成 { mail = "reset@pact.cn", newpas = "newpas2", VerifyCode = "x" + code }));
            Assert.Equal("", ClientOp.Tel找回密码成功(new Tel重置密码完成 { mail = "reset@pact.cn", newpas = "newpas2", VerifyCode = code }));
            Assert.True(ClientOp.GetUserDat("reset@pact.cn", "newpas2").isOk);
        }

        [Fact]
        public void SendXlsRequest_counts_the_files_and_uploads_the_xls()
        {
            Register("xls@pact.cn", "xlspas1");
            string xls = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            File.WriteAllText(xls, "报表 " + xls);
            xlsout r = ClientOp.SendXlsRequest(xls, new List<string> { "a.dwg", "b.dwg" }, "xls@pact.cn", "xlspas1", "c", "dwg", "1");
            Assert.True(r.isOk);
            Assert.Equal(2, ClientOp.GetUserDat("xls@pact.cn", "xlspas1").fileNum);
            Stopwatch watch = Stopwatch.StartNew();
            // The upload completes after SendXlsRequest has returned, so this polls for up to 10
            // seconds.
            while (!Uploaded(Path.GetFileName(xls)))
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "no upload");
                Thread.Sleep(50);
            }
            // With a wrong password, the reply comes back with isOk false.
            Assert.False(ClientOp.SendXlsRequest(xls, new List<string>(), "xls@pact.cn", "wrong1", "c", "dwg", "1").isOk);
        }

        private bool Uploaded(string name)
        {
            if (!Directory.Exists(fixture.Server.UploadDir))
                return false;
            // Each uploaded file is opened as a zip and searched for an entry named like the xls
            // file. A file that throws IOException, such as one still being written, is skipped,
            // and the poll tries again.
            foreach (string zip in Directory.GetFiles(fixture.Server.UploadDir))
            {
                try
                {
                    using (ZipArchive archive = ZipFile.OpenRead(zip))
                    {
                        if (archive.GetEntry(name) != null)
                            return true;
                    }
                }
                catch (IOException)
                {
                }
            }
            return false;
        }
    }
}
