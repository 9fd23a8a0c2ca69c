/*
 * Gzip-compresses a string's UTF-8 bytes into Base64 text and reverses it. Compress writes through
 * a GZipStream into a memory buffer and encodes the finished bytes; Decompress decodes the Base64,
 * inflates it into a second buffer and reads that back as UTF-8.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace BRAVEBEX.IO
{
    public class Base64Compressor
    {
        public static string Compress(string pText)
        {
            MemoryStream outStream = new MemoryStream();
            // leaveOpen is true, so closing the writer, which also closes the gzip stream and
            // flushes its final block, leaves outStream open and readable.
            using (GZipStream gzip = new GZipStream(outStream, CompressionMode.Compress, true))
            {
                StreamWriter writer = new StreamWriter(gzip, Encoding.UTF8);
                writer.Write(pText);
                writer.Close();
            }

            outStream.Position = 0;
            byte[] outArray = new byte[outStream.Length];
            outStream.Read(outArray, 0, (int)outStream.Length);
            outStream.Close();
            return Convert.ToBase64String(outArray);
        }

        public static string Decompress(string pCompressed)
        {
            byte[] inArray = Convert.FromBase64String(pCompressed);
            MemoryStream inStream = new MemoryStream();
            inStream.Write(inArray, 0, inArray.Length);
            inStream.Flush();
            inStream.Position = 0;

            using (MemoryStream memStream = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(inStream, CompressionMode.Decompress, true))
                {
                    gzip.CopyTo(memStream);
                    inStream.Close();
                }

                memStream.Position = 0;
                // A leading byte-order mark in the inflated bytes picks the encoding and is left
                // out of the returned string.
                StreamReader reader = new StreamReader(memStream, Encoding.UTF8, true);
                string strReturn = reader.ReadToEnd();
                return strReturn;
            }
        }
    }
}
