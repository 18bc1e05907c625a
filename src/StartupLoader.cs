using System.Runtime.CompilerServices;

internal static class StartupLoader
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	static StartupLoader()
	{
		RunStartup();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void RunStartup()
	{
		EmbeddedAssets.AssemblyResourceLoader.EnsureInitialized();
	}
}
