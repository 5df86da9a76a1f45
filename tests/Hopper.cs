using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Tests
{
    // A scanner hopper (SCANNER_HOPPER) of documents the test generates
    public class Hopper : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "hopper-" + Guid.NewGuid().ToString("N"));

        public Hopper(params string[] codelines)
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("SCANNER_HOPPER", Folder);
            for (int i = 0; i < codelines.Length; i++)
            {
                string name = Path.Combine(Folder, "doc" + i);
                File.WriteAllText(name + ".micr.txt", codelines[i] + "\n");
                File.WriteAllBytes(name + ".front.png", Image(Color.White, i));
                File.WriteAllBytes(name + ".rear.png", Image(Color.LightGray, i));
            }
        }

        public static byte[] Image(Color color, int mark)
        {
            using (var bitmap = new Bitmap(120 + mark * 10, 60))
            using (var stream = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                    g.FillRectangle(Brushes.Black, 5, 5, 10 + mark * 10, 10);
                }
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public byte[] Bytes(string pocket, int doc, string side)
        {
            return File.ReadAllBytes(Path.Combine(Folder, pocket, "doc" + doc + "." + side + ".png"));
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
