// Stand-in for the obfuscator's runtime. The string table answers the placeholder "str" + n and
// decodes nothing; this build embeds nothing, so the start-up hooks do nothing.
namespace StringLookup
{
    public static class EncodedStringTable
    {
        public static string iAGT7PZUW(int n)
        {
            return "str" + n;
        }
    }
}

namespace EmbeddedAssets
{
    public static class AssemblyResourceLoader
    {
        public static void EnsureInitialized()
        {
        }
    }
}

namespace Bootstrap
{
    public static class Startup
    {
        public static void th3EdCazG4jCS()
        {
        }
    }
}
