/*
 * Hands out icons, images, cursors and fonts by id. Icons are blank, fully transparent icons built
 * in memory and cached per id and size in a case-insensitive dictionary, so they are shared and
 * callers must not dispose them. Images and fonts are new objects on every call, so callers own
 * and dispose those. Cursors are chosen by keywords in the id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Priteza.Framework.Skin
{
    public class SkinManager
    {
        private readonly Dictionary<string, Icon> m_icons = new Dictionary<string, Icon>(StringComparer.OrdinalIgnoreCase);

        public event EventHandler SkinThemeChanged;

        public Icon GetIconById(string id, int size)
        {
            // The key joins id and size, e.g. "Main\cancel.ico|16"; ids that differ only in letter
            // case share one entry.
            string key = id + "|" + size;
            Icon icon;
            if (!m_icons.TryGetValue(key, out icon))
            {
                // Sizes below 1 are built as 1-pixel icons but are still cached under the
                // requested size.
                icon = CreateBlankIcon(Math.Max(1, size));
                m_icons[key] = icon;
            }
            return icon;
        }

        public Icon GetCancelIcon()
        {
            return GetIconById("Main\\cancel.ico", 16);
        }

        public Image GetImageById(string id)
        {
            return new Bitmap(16, 16);
        }

        public Cursor GetCursorById(string id)
        {
            // Keywords are tested in order and the first match wins: "stop_move" gives No because
            // "stop" is tested first, and a null id gives Default.
            string name = (id ?? string.Empty).ToLowerInvariant();
            if (name.Contains("stop"))
                return Cursors.No;
            if (name.Contains("translate") || name.Contains("move"))
                return Cursors.SizeAll;
            if (name.Contains("hand") || name.Contains("cursor_18"))
                return Cursors.Hand;
            if (name.Contains("place") || name.Contains("brush") || name.Contains("zoom"))
                return Cursors.Cross;
            return Cursors.Default;
        }

        public Font GetDefaultFont(float size, FontStyle style)
        {
            return new Font(SystemFonts.DefaultFont.FontFamily, size, style);
        }

        private static Icon CreateBlankIcon(int size)
        {
            // Each row of the 1-bit mask is padded to whole 4-byte groups. Size 16 gives
            // (16+31)/32*4 = 4 bytes per row, so the image takes 40 + 16*16*4 + 4*16 = 1128 bytes.
            int maskRow = (size + 31) / 32 * 4;
            int imageBytes = 40 + size * size * 4 + maskRow * size;
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((short)0);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write((byte)(size >= 256 ? 0 : size));
            writer.Write((byte)(size >= 256 ? 0 : size));
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write((short)1);
            writer.Write((short)32);
            writer.Write(imageBytes);
            // Image data starts at byte 22, right after the 6-byte file header and the one 16-byte
            // directory entry.
            writer.Write(22);
            writer.Write(40);
            writer.Write(size);
            // ICO bitmaps state twice the height because the colour pixels and the mask are
            // stacked in one image.
            writer.Write(size * 2);
            writer.Write((short)1);
            writer.Write((short)32);
            writer.Write(0);
            writer.Write(size * size * 4 + maskRow * size);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            // All-zero colour pixels together with a mask whose bits are all set make every pixel
            // transparent.
            writer.Write(new byte[size * size * 4]);
            for (int i = 0; i < maskRow * size; i++)
                writer.Write((byte)0xFF);
            writer.Flush();
            // Rewound so that Icon reads from the first byte.
            stream.Position = 0;
            return new Icon(stream, size, size);
        }
    }
}
