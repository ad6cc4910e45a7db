/*
 * A texture held fully in memory. The constructor copies the whole input stream into a byte array,
 * rewinding first when the stream can seek. The export name comes from a hash of the bytes, so
 * equal contents get equal names. GetStream returns a new read-only stream over the same array on
 * each call.
 */
using System;
using System.IO;

namespace Priteza.Datamodel.Materials.Textures
{
    [Serializable]
    public class MemoryTextureSource : TextureSource
    {
        private readonly byte[] data;
        private readonly string name;

        public MemoryTextureSource(Stream stream)
        {
            using (MemoryStream copy = new MemoryStream())
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }
                stream.CopyTo(copy);
                data = copy.ToArray();
            }
            name = "texture_" + ((uint)GetHash(data)).ToString("x8") + ".png";
        }

        public override Stream GetStream()
        {
            return new MemoryStream(data, false);
        }

        public override string GetPreferredExportFilename()
        {
            return name;
        }

        private static int GetHash(byte[] bytes)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (byte b in bytes)
                {
                    // XORs each byte in and multiplies, wrapping on overflow; empty data returns
                    // the starting value.
                    hash = (hash ^ b) * 16777619;
                }
                return hash;
            }
        }
    }
}
