// Stand-in for the file-output service that pact talks to, which is not to be had. It keeps the
// accounts in memory while it runs, answers ClientOp's commands over HTTP on the URL in
// PACT_SERVER (default http://localhost:5080/), and stores uploads under its upload folder.
// Making the output documents themselves is the service's own work and is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using CoreSYS;
using LWFileServer.Models;
using pact;

namespace LWFileServer
{
    public class StandInServer
    {
        public readonly Sms Sms = new Sms();
        public readonly string UploadDir;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, RegDat> accounts = new Dictionary<string, RegDat>();
        private readonly Dictionary<string, UserDat> users = new Dictionary<string, UserDat>();
        /// <summary>
        /// 随机码ID号 → 邮箱、手机号、验证码
        /// </summary>
        private readonly Dictionary<string, string[]> codes = new Dictionary<string, string[]>();
        private readonly Random random = new Random();

        public static void Main()
        {
            string url = Environment.GetEnvironmentVariable("PACT_SERVER") ?? "http://localhost:5080/";
            new StandInServer(url, Path.Combine(Environment.CurrentDirectory, "upload")).Start();
            Console.WriteLine("listening on " + url);
            Thread.Sleep(Timeout.Infinite);
        }

        public StandInServer(string url, string uploadDir)
        {
            UploadDir = uploadDir;
            listener.Prefixes.Add(url);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Run()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Serve(context);
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string reply;
            HttpListenerRequest request = context.Request;
            try
            {
                if (request.HttpMethod == "PUT")
                    reply = Store(request);
                else
                    reply = Answer(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                reply = ex.Message;
            }
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// PUT iis/NAME: 保存上传的文件
        /// </summary>
        private string Store(HttpListenerRequest request)
        {
            string[] parts = request.Url.AbsolutePath.Split('/');
            if (parts.Length < 2 || parts[parts.Length - 2] != "iis")
                throw new InvalidOperationException("未知地址");
            Directory.CreateDirectory(UploadDir);
            string name = Path.GetFileName(Uri.UnescapeDataString(parts[parts.Length - 1]));
            using (FileStream file = File.Create(Path.Combine(UploadDir, name)))
                request.InputStream.CopyTo(file);
            return "";
        }

        private string Answer(string msg)
        {
            string body;
            if (Is(msg, ClientOp.注册, out body))
                return 注册(JsonOp.ToObj<RegDat>(body));
            if (Is(msg, ClientOp.用户信息, out body))
                return 用户信息(JsonOp.ToObj<RegDat>(body));
            if (Is(msg, ClientOp.修改密码, out body))
                return 修改密码(JsonOp.ToObj<NewPas>(body));
            if (Is(msg, ClientOp.手机绑定验证, out body))
                return 手机绑定验证(JsonOp.ToObj<Tel绑定验证>(body));
            if (Is(msg, ClientOp.手机绑定完成, out body))
                return 手机绑定完成(JsonOp.ToObj<Tel绑定完成>(body));
            if (Is(msg, ClientOp.重置密码验证, out body))
                return 重置密码验证(JsonOp.ToObj<Tel绑定验证>(body));
            if (Is(msg, ClientOp.重置密码完成, out body))
                return 重置密码完成(JsonOp.ToObj<Tel重置密码完成>(body));
            if (Is(msg, ClientOp.压缩输出请求, out body))
                return 压缩输出请求(JsonOp.ToObj<xlsin>(LZO.Out(body)));
            throw new InvalidOperationException("未知命令");
        }

        /// <summary>
        /// Answers whether msg starts with the command cmd, and the text after it.
        /// </summary>
        private static bool Is(string msg, string cmd, out string body)
        {
            body = msg.StartsWith(cmd) ? msg.Substring(cmd.Length) : null;
            return body != null;
        }

        /// <summary>
        /// Returns an empty string when mail and pasmd5 match an account, otherwise why not.
        /// </summary>
        private string Check(string mail, string pasmd5)
        {
            if (mail == null || !accounts.ContainsKey(mail)) return "账号不存在";
            if (accounts[mail].Password != pasmd5) return "密码错误";
            return "";
        }

        /// <summary>
        /// 发送验证码，答复保存随机码ID号
        /// </summary>
        private string SendCode(string mail, string phone)
        {
            string code = random.Next(100000, 1000000).ToString();
            Sms.Send(phone, code);
            string id = Guid.NewGuid().ToString("N");
            codes[id] = new string[] { mail, phone, code };
            return id;
        }

        /// <summary>
        /// Removes the saved code that matches and answers whether there was one; phone null
        /// matches any phone.
        /// </summary>
        private bool TakeCode(string mail, string phone, string code)
        {
            foreach (KeyValuePair<string, string[]> saved in codes)
            {
                if (saved.Value[0] == mail && (phone == null || saved.Value[1] == phone) && saved.Value[2] == code)
                    return codes.Remove(saved.Key);
            }
            return false;
        }

        private string 注册(RegDat d)
        {
            if (!Z.isEmail(d.mail)) return "邮箱不正确";
            if (Z.TextisVoid(d.Password)) return "密码为空";
            if (accounts.ContainsKey(d.mail)) return "邮箱已注册";
            accounts[d.mail] = d;
            users[d.mail] = new UserDat { mail = d.mail, isOk = true };
            return "";
        }

        private string 用户信息(RegDat d)
        {
            string why = Check(d.mail, d.Password);
            if (why != "") return JsonOp.ToText(new UserDat { mail = d.mail, msg = why });
            return JsonOp.ToText(users[d.mail]);
        }

        private string 修改密码(NewPas d)
        {
            string why = d.ValidateNewPassword();
            if (why == "") why = Check(d.mail, d.pasmd5);
            if (why != "") return why;
            accounts[d.mail].Password = d.newPas;
            return "";
        }

        private string 手机绑定验证(Tel绑定验证 d)
        {
            string why = Check(d.mail, d.pasmd5);
            if (why == "") why = d.验证();
            if (why != "") return why;
            return SendCode(d.mail, d.Phone);
        }

        private string 手机绑定完成(Tel绑定完成 d)
        {
            string why = Check(d.mail, d.pasmd5);
            if (why != "") return why;
            if (!TakeCode(d.mail, d.Phone, d.VerifyCode)) return "验证码错误";
            users[d.mail].tel = d.Phone;
            return "";
        }

        private string 重置密码验证(Tel绑定验证 d)
        {
            if (d.mail == null || !users.ContainsKey(d.mail)) return "账号不存在";
            if (d.Phone == null || users[d.mail].tel != d.Phone) return "手机号未绑定";
            return SendCode(d.mail, d.Phone);
        }

        private string 重置密码完成(Tel重置密码完成 d)
        {
            if (!TakeCode(d.mail, null, d.VerifyCode)) return "验证码错误";
            accounts[d.mail].Password = d.newpas;
            return "";
        }

        private string 压缩输出请求(xlsin d)
        {
            xlsout r = new xlsout();
            r.msg = Check(d.mail, d.pasmd5);
            if (r.msg == "")
            {
                users[d.mail].fileNum += d.FileList.Count;
                r.isOk = true;
                r.msg = "已输出 " + d.fileName;
            }
            return LZO.CompressText(JsonOp.ToText(r));
        }
    }
}
