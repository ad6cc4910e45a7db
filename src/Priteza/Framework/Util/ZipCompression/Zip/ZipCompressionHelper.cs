using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace Priteza.Framework.Util.ZipCompression.Zip
{
    /// <summary>
    /// Packs a folder into a zip file (deflate, UTF-8 names). File and folder filters are regular expressions
    /// matched against the names; an empty filter takes everything.
    /// </summary>
    public class ZipCompressionHelper
    {
        private static uint[] s_crcTable;

        /// <summary>Also store folders that hold no files.</summary>
        public bool CreateEmptyDirectories { get; set; }

        public void CreateZip(string zipFileName, string sourceDirectory, bool recurse, string fileFilter, string directoryFilter, bool overwrite)
        {
            if (File.Exists(zipFileName) && !overwrite)
                throw new IOException("The file " + zipFileName + " already exists.");
            var centralStream = new MemoryStream();
            int count = 0;
            using (var zip = new BinaryWriter(File.Create(zipFileName)))
            {
                var central = new BinaryWriter(centralStream);
                foreach (string path in Collect(sourceDirectory, recurse, fileFilter, directoryFilter))
                {
                    bool isFolder = Directory.Exists(path);
                    string name = path.Substring(sourceDirectory.Length).TrimStart('\\', '/').Replace('\\', '/') + (isFolder ? "/" : string.Empty);
                    byte[] data = isFolder ? new byte[0] : File.ReadAllBytes(path);
                    byte[] packed = isFolder ? data : Deflate(data);
                    WriteEntry(zip, central, name, data, packed, File.GetLastWriteTime(path), isFolder);
                    count++;
                }
                long centralOffset = zip.BaseStream.Position;
                centralStream.WriteTo(zip.BaseStream);
                zip.Write(0x06054b50u);
                zip.Write((ushort)0);
                zip.Write((ushort)0);
                zip.Write((ushort)count);
                zip.Write((ushort)count);
                zip.Write((uint)centralStream.Length);
                zip.Write((uint)centralOffset);
                zip.Write((ushort)0);
            }
        }

        private IEnumerable<string> Collect(string folder, bool recurse, string fileFilter, string directoryFilter)
        {
            foreach (string file in Directory.GetFiles(folder))
            {
                if (Matches(Path.GetFileName(file), fileFilter))
                    yield return file;
            }
            if (recurse)
            {
                foreach (string sub in Directory.GetDirectories(folder))
                {
                    if (!Matches(Path.GetFileName(sub), directoryFilter))
                        continue;
                    bool hasItems = false;
                    foreach (string item in Collect(sub, true, fileFilter, directoryFilter))
                    {
                        hasItems = true;
                        yield return item;
                    }
                    if (!hasItems && CreateEmptyDirectories)
                        yield return sub;
                }
            }
        }

        private static bool Matches(string name, string filter)
        {
            return string.IsNullOrEmpty(filter) || Regex.IsMatch(name, filter, RegexOptions.IgnoreCase);
        }

        private static byte[] Deflate(byte[] data)
        {
            var packed = new MemoryStream();
            using (var deflate = new DeflateStream(packed, CompressionMode.Compress, true))
                deflate.Write(data, 0, data.Length);
            return packed.ToArray();
        }

        private static void WriteEntry(BinaryWriter zip, BinaryWriter central, string name, byte[] data, byte[] packed, DateTime time, bool isFolder)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            uint offset = (uint)zip.BaseStream.Position;
            ushort method = (ushort)(isFolder ? 0 : 8);
            ushort dosTime = (ushort)((time.Hour << 11) | (time.Minute << 5) | (time.Second / 2));
            ushort dosDate = (ushort)(((Math.Max(time.Year, 1980) - 1980) << 9) | (time.Month << 5) | time.Day);
            uint crc = Crc32(data);

            zip.Write(0x04034b50u);
            zip.Write((ushort)20);
            zip.Write((ushort)0x0800);
            zip.Write(method);
            zip.Write(dosTime);
            zip.Write(dosDate);
            zip.Write(crc);
            zip.Write((uint)packed.Length);
            zip.Write((uint)data.Length);
            zip.Write((ushort)nameBytes.Length);
            zip.Write((ushort)0);
            zip.Write(nameBytes);
            zip.Write(packed);

            central.Write(0x02014b50u);
            central.Write((ushort)20);
            central.Write((ushort)20);
            central.Write((ushort)0x0800);
            central.Write(method);
            central.Write(dosTime);
            central.Write(dosDate);
            central.Write(crc);
            central.Write((uint)packed.Length);
            central.Write((uint)data.Length);
            central.Write((ushort)nameBytes.Length);
            central.Write((ushort)0);
            central.Write((ushort)0);
            central.Write((ushort)0);
            central.Write((ushort)0);
            central.Write(isFolder ? 0x10u : 0u);
            central.Write(offset);
            central.Write(nameBytes);
        }

        private static uint Crc32(byte[] data)
        {
            if (s_crcTable == null)
            {
                var table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[i] = c;
                }
                s_crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
                crc = s_crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }
    }
}
