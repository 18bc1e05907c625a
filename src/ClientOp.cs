using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using CoreNet;
using System.Threading;
using CoreSYS;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using LWFileServer.Models;

namespace pact
{
	/// <summary>
	/// 客户端方法调用
	/// </summary>
	public static class ClientOp
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isLogin(out UserDat ud)
		{
			ud = ClientOp.GetUserDat(ClientOp.conf.mail, ClientOp.conf.pasmd5);
			if (ud == null)
			{
				return -1;
			}
			if (!ud.isOk)
			{
				return 0;
			}
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void init()
		{
			if (ClientOp.net != null)
			{
				return;
			}
			ClientOp.conf = UserConfig.Read();
			ClientOp.net = new NetREQ(StringLookup.EncodedStringTable.iAGT7PZUW(34));
			Thread thread = new Thread(new ThreadStart(ClientOp.SenTest));
			thread.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SenTest()
		{
			RegDat regDat = new RegDat(ClientOp.conf.mail, ClientOp.conf.pasmd5);
			S s = ClientOp.net.Send((S)string.Concat(ClientOp.用户信息, JsonOp.ToText(regDat)), false, false);
			if (s == null)
			{
				return;
			}
			UserDat user = JsonOp.ToObj<UserDat>((string)s);
			if (user == null || !user.isOk)
			{
				return;
			}
			ClientOp.loginIsOK = true;
			ClientOp.loginUser = user;
			ClientOp.conf.tel = user.tel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string RegUser(string mail, string pas, string yqm)
		{
			RegDat regDat = new RegDat(mail, pas);
			regDat.InviteCode = yqm;
			return (string)ClientOp.net.Send((S)string.Concat(ClientOp.注册, JsonOp.ToText(regDat)), true, false);
		}
		///   <summary>
		///   根据your_email取得相关用户的全部信息。.
		/// </summary>
		/// <param name="mail" Type="string" Require="no">邮箱</param>
		/// <param name="pasmd5" Type="string" Require="no">密码加密</param>
		/// <returns Type="UserDat">用户信息</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UserDat GetUserDat(string mail, string pasmd5)
		{
			RegDat regDat = new RegDat(mail, pasmd5);
			S s = ClientOp.net.Send((S)string.Concat(ClientOp.用户信息, JsonOp.ToText(regDat)), true, false);
			if (s == null)
			{
				return null;
			}
			UserDat userDat = JsonOp.ToObj<UserDat>((string)s);
			if (userDat == null || !userDat.isOk)
			{
				return userDat;
			}
			ClientOp.loginIsOK = true;
			ClientOp.loginUser = userDat;
			ClientOp.conf.tel = userDat.tel;
			return userDat;
		}
		///   <summary>
		///   用于修改密码.
		/// </summary>
		/// <param name="mail" Type="string" Require="yes">邮箱</param>
		/// <param name="pasmd5" Type="string" Require="yes">原密码md5</param>
		/// <param name="newPas" Type="string" Require="yes">新密码</param>
		/// <returns Type="string">判断字符串码</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string UpPassWord(string mail, string pasmd5, string newPas)
		{
			NewPas newPas2 = new NewPas(mail, pasmd5, newPas);
			return (string)ClientOp.net.Send((S)string.Concat(ClientOp.修改密码, JsonOp.ToText(newPas2)), true, false);
		}
		///   <summary>
		///   绑定手机号前申请.
		/// </summary>
		/// <returns Type="string">保存随机码ID号！</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Tel绑定验证(Tel绑定验证 np)
		{
			return (string)ClientOp.net.Send((S)string.Concat(ClientOp.手机绑定验证, JsonOp.ToText(np)), true, false);
		}
		///   <summary>
		///   绑定手机号完成.
		/// </summary>
		/// <returns Type="string">判断字符串码</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Tel绑定完成(Tel绑定完成 np)
		{
			return (string)ClientOp.net.Send((S)string.Concat(ClientOp.手机绑定完成, JsonOp.ToText(np)), true, false);
		}
		///   <summary>
		///   通过手机验证码找回密码-验证.
		/// </summary>
		/// <returns Type="string">判断字符串码</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Tel找回密码验证(Tel绑定验证 np)
		{
			return (string)ClientOp.net.Send((S)string.Concat(ClientOp.重置密码验证, JsonOp.ToText(np)), true, false);
		}
		///   <summary>
		///   通过手机验证码找回密码-成功.
		/// </summary>
		/// <returns Type="string">判断字符串码</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Tel找回密码成功(Tel重置密码完成 np)
		{
			return (string)ClientOp.net.Send((S)string.Concat(ClientOp.重置密码完成, JsonOp.ToText(np)), true, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetMD5HashFromFile(string fileName)
		{
			try
			{
				FileStream fileStream = new FileStream(fileName, FileMode.Open);
				MD5 md5 = new MD5CryptoServiceProvider();
				byte[] array = (byte[])ClientOp.ComputeHash(md5, fileStream);
				fileStream.Close();
				StringBuilder stringBuilder = new StringBuilder();
				for (int i = 0; i < array.Length; i++)
				{
					ClientOp.AppendText(stringBuilder, array[i].ToString(StringLookup.EncodedStringTable.iAGT7PZUW(80)));
				}
				return stringBuilder.ToString();
			}
			catch (Exception ex)
			{
				throw new Exception(string.Concat(StringLookup.EncodedStringTable.iAGT7PZUW(88), (string)ClientOp.GetExceptionMessage(ex)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool UpXls(string xls)
		{
			if (!File.Exists(xls))
			{
				return true;
			}
			string[] array = new string[6];
			array[0] = OSEnvironment.RunPath_Dir();
			array[1] = StringLookup.EncodedStringTable.iAGT7PZUW(156);
			array[2] = Guid.NewGuid().ToString();
			array[3] = StringLookup.EncodedStringTable.iAGT7PZUW(172);
			array[4] = OSEnvironment.GetDirNameNoKZM(xls);
			array[5] = StringLookup.EncodedStringTable.iAGT7PZUW(178);
			string text = string.Concat(array);
			OSEnvironment.CreateDirectory(OSEnvironment.GetDir(text));
			if (ZipOp.ZipFiles(text, new string[] { xls }) == "")
			{
				HttpClient.IIS(string.Concat(StringLookup.EncodedStringTable.iAGT7PZUW(190), ClientOp.GetMD5HashFromFile(xls)), text);
				File.Delete(text);
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static xlsout SendXlsRequest(string xls, List<string> files, string mail, string pasmd5, string code, string type, string version)
		{
			xlsin xlsin = new xlsin(xls, files, mail, pasmd5, code, type, version);
			new ThreadOp(xls, new UpDate(ClientOp.UpXls), 0, 0, ThreadPriority.Normal).Start();
			string text = JsonOp.ToText(xlsin);
			string msg = ClientOp.压缩输出请求 + LZO.CompressText(text);
			S s = ClientOp.net.Send((S)msg, true, true);
			if (s == null)
			{
				return null;
			}
			string text2 = LZO.Out((string)s);
			return JsonOp.ToObj<xlsout>(text2);
		}

		public static UserConfig conf;

		// 网络通讯方式
		public static NetREQ net;

		public static string 注册;

		public static string 用户信息;

		public static string 修改密码;

		public static string 输出请求;

		public static string 压缩输出请求;

		public static string 手机绑定验证;

		public static string 手机绑定完成;

		public static string 重置密码验证;

		public static string 重置密码完成;

		public static string 取手机号;

		public static bool loginIsOK;

		public static UserDat loginUser;

		public static string serUrl;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ClientOp()
		{
			ClientOp.InitializeBootstrap();
			ClientOp.InitializeSecurity();
			ClientOp.注册 = StringLookup.EncodedStringTable.iAGT7PZUW(276);
			ClientOp.用户信息 = StringLookup.EncodedStringTable.iAGT7PZUW(288);
			ClientOp.修改密码 = StringLookup.EncodedStringTable.iAGT7PZUW(300);
			ClientOp.输出请求 = StringLookup.EncodedStringTable.iAGT7PZUW(312);
			ClientOp.压缩输出请求 = StringLookup.EncodedStringTable.iAGT7PZUW(324);
			ClientOp.手机绑定验证 = StringLookup.EncodedStringTable.iAGT7PZUW(336);
			ClientOp.手机绑定完成 = StringLookup.EncodedStringTable.iAGT7PZUW(348);
			ClientOp.重置密码验证 = StringLookup.EncodedStringTable.iAGT7PZUW(360);
			ClientOp.重置密码完成 = StringLookup.EncodedStringTable.iAGT7PZUW(372);
			ClientOp.取手机号 = StringLookup.EncodedStringTable.iAGT7PZUW(384);
			ClientOp.loginIsOK = false;
			ClientOp.loginUser = null;
			ClientOp.serUrl = StringLookup.EncodedStringTable.iAGT7PZUW(396);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeHash(object b, object c)
		{
			return ((HashAlgorithm)b).ComputeHash((Stream)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendText(object b, object c)
		{
			return ((StringBuilder)b).Append((string)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object b)
		{
			return ((Exception)b).Message;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeBootstrap()
		{
			EmbeddedAssets.AssemblyResourceLoader.EnsureInitialized();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeSecurity()
		{
			Bootstrap.Startup.th3EdCazG4jCS();
		}
	}
}
