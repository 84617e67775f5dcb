/*
 * Converts text to and from GZip bytes, always as UTF-8, so Unzip(Zip(s)) returns s, and a null
 * text zips as an empty one.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace AccountingProject.Helpers
{
    /// <summary>GZip of texts sent to the vendor's site (the anonymous usage report).</summary>
    public static class Compression
    {
        public static byte[] Zip(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            using (MemoryStream output = new MemoryStream())
            {
                // The GZip stream must be disposed before ToArray, since disposing writes its last
                // compressed bytes and trailer.
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                    gzip.Write(bytes, 0, bytes.Length);
                return output.ToArray();
            }
        }

        public static string Unzip(byte[] data)
        {
            using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
