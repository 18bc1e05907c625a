using CoreSYS;
using System;
using System.Runtime.CompilerServices;

namespace pact
{

	[Serializable]
	public class UserConfig : XmlBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UserConfig Read()
		{
			object path = JoinPaths(GetRunPath(), StringLookup.EncodedStringTable.iAGT7PZUW(0));
			Type type = XmlIO<UserConfig>.GetType();
			return ReadXml(path, type, new XmlBase.VoidFun(delegate
			{
				return new UserConfig();
			})) as UserConfig;
		}

		public string mail;

		public string tel;

		public string name;

		public string pasmd5;

		public bool AutoOut;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static UserConfig()
		{
			EmbeddedAssets.AssemblyResourceLoader.EnsureInitialized();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRunPath()
		{
			return OSEnvironment.RunPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object JoinPaths(object b, object c)
		{
			return string.Concat((string)b, (string)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadXml(object b, Type c, object o)
		{
			return XmlBase.Read((string)b, c, (XmlBase.VoidFun)o);
		}
	}

}
