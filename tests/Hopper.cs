/*
 * Builds a temporary folder of generated documents and points SCANNER_HOPPER at it for the
 * scanning code under test to find. Each document is a numbered set of three files: a codeline
 * text file and front and rear PNGs whose width grows with the document's number, so tests can
 * tell documents apart by image width. Bytes reads a document's image back from a pocket
 * subfolder, and Dispose removes the whole folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Tests
{
    // A scanner hopper (SCANNER_HOPPER) of documents the test generates
    public class Hopper : IDisposable
    {
        /// <summary>
        /// A GUID-named folder under the temp path, distinct for each instance.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "hopper-" + Guid.NewGuid().ToString("N"));
        private int count;

        public Hopper(params string[] codelines)
        {
            Directory.CreateDirectory(Folder);
            // Process-wide: the most recently created hopper is the one this variable names.
            Environment.SetEnvironmentVariable("SCANNER_HOPPER", Folder);
            foreach (string codeline in codelines)
                Add(codeline);
        }

        // Adds a document: its codeline and front and rear images, each document's a little wider
        public void Add(string codeline)
        {
            string name = Path.Combine(Folder, "doc" + count);
            // The codeline is written with a trailing newline.
            File.WriteAllText(name + ".micr.txt", codeline + "\n");
            File.WriteAllBytes(name + ".front.png", Image(Color.White, count));
            File.WriteAllBytes(name + ".rear.png", Image(Color.LightGray, count));
            count++;
        }

        public static byte[] Image(Color color, int mark)
        {
            // Document 0 is 120 pixels wide, document 1 is 130, document 2 is 140; the height
            // stays 60 and the black bar widens by the same 10 pixels.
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
            // Reads Folder/pocket/docN.side.png, for example pocket2/doc1.front.png.
            return File.ReadAllBytes(Path.Combine(Folder, pocket, "doc" + doc + "." + side + ".png"));
        }

        public void Dispose()
        {
            // Recursive, so the pocket subfolders are deleted too.
            Directory.Delete(Folder, true);
        }
    }
}
