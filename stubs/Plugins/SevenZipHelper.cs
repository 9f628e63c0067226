// Stand-in for the 7-Zip LZMA SDK's SevenZipHelper: 5 property bytes, 8-byte little-endian length, then the LZMA stream, via SharpCompress.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public static class SevenZipHelper
    {
        public static byte[] Compress(byte[] data)
        {
            MemoryStream packed = new MemoryStream();
            byte[] properties;
            using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, packed))
            {
                properties = lzma.Properties;
                lzma.Write(data, 0, data.Length);
            }
            MemoryStream output = new MemoryStream();
            output.Write(properties, 0, 5);
            output.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
            byte[] stream = packed.ToArray();
            output.Write(stream, 0, stream.Length);
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] data)
        {
            byte[] properties = new byte[5];
            Array.Copy(data, properties, 5);
            long length = BitConverter.ToInt64(data, 5);
            byte[] result = new byte[length];
            using (LzmaStream lzma = new LzmaStream(properties, new MemoryStream(data, 13, data.Length - 13), data.Length - 13, length))
                lzma.ReadExactly(result);
            return result;
        }
    }
}
