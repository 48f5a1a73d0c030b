using System;
using System.IO;
using System.IO.Compression;

namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// Packs bytes for XML element text: gzip, then base64. DecompressBase64 returns null for text
    /// that is not such a packing, so callers can fall back to another decoding.
    /// </summary>
    public static class CompressUtil
    {
        public static string CompressBytesToBase64(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (MemoryStream packed = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }

                return Convert.ToBase64String(packed.ToArray());
            }
        }

        public static byte[] DecompressBase64(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            try
            {
                using (GZipStream gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress))
                using (MemoryStream unpacked = new MemoryStream())
                {
                    gzip.CopyTo(unpacked);
                    return unpacked.ToArray();
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }
    }
}
