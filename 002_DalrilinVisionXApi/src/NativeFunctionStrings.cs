using System;

namespace Eldalix.VisionAPI
{
    public static class NativeFunctionStrings
    {
        // The names are the MSVC x86 decorations of __stdcall exports; a 64-bit library exports the x64 ones
        public static string ResolveEntryPointForArchitecture(string entrypoint)
        {
            if (!Environment.Is64BitProcess)
            {
                return entrypoint;
            }
            int signature = entrypoint.IndexOf("@@YG", StringComparison.Ordinal);
            if (signature < 0)
            {
                return entrypoint;
            }
            // Example: "?GetMaxDPM@@YGHKPAH@Z" becomes "?GetMaxDPM@@YAHKPEAH@Z". "@@YG" is four
            // characters, hence signature + 4.
            string arguments = entrypoint.Substring(signature + 4).Replace("PA", "PEA").Replace("PB", "PEB");
            return entrypoint.Substring(0, signature) + "@@YA" + arguments;
        }
    }
}
