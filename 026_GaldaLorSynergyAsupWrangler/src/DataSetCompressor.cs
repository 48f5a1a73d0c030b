/*
 * Round-trips a DataSet through gzip-compressed XML without its schema, so the loading side must
 * already hold matching tables.
 */
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public static class DataSetCompressor
  {
    public static byte[] SerializeAndCompress( this DataSet dataSet)
    {
      using (var stream = new MemoryStream( ))
      {
        // The gzip stream is disposed before ToArray so its final block is written to the buffer.
        using (var GZipStream = new GZipStream( stream, CompressionMode.Compress))
        {
          dataSet.WriteXml(GZipStream, XmlWriteMode.IgnoreSchema);
        }

        return stream.ToArray( );
      }
    }

    public static void LoadCompressAndSerializedData( this DataSet dataSet, byte[] bytes)
    {
      using (var stream = new MemoryStream( bytes, false))
      {
        using (var GZipStream = new GZipStream( stream, CompressionMode.Decompress))
        {
          // Rows already in the set are dropped so the load replaces rather than merges.
          dataSet.Clear( );
          var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
          using (var reader = XmlReader.Create( GZipStream, settings))
          {
            dataSet.ReadXml( reader, XmlReadMode.IgnoreSchema);
          }
        }
      }
    }

  }

}
