/*
 * Exposes the text of four embedded .ini setup files as string properties; each access reopens and
 * rereads its resource.
 */
using System.IO;

namespace AlmeRia.Properties
{
    // The scanners' setup files, embedded from Properties/*.ini (also shipped beside the exe)
    internal static class Resource
    {
        internal static string endorse { get { return Text("endorse.ini"); } }
        internal static string image { get { return Text("image.ini"); } }
        internal static string reader { get { return Text("reader.ini"); } }
        internal static string CrScan { get { return Text("CrScan.ini"); } }

        private static string Text(string name)
        {
            // For "endorse.ini" the name is "AlmeRia.Properties.endorse.ini"; a missing resource
            // yields a null stream, which the StreamReader constructor rejects with
            // ArgumentNullException.
            using (Stream stream = typeof(Resource).Assembly.GetManifestResourceStream("AlmeRia.Properties." + name))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
