/*
 * Finds a path that names neither an existing file nor an existing folder. It appends or
 * substitutes an increasing counter that starts at 1. Each candidate goes through Exists, and each
 * loop runs until a free name turns up.
 */
using System;
using System.IO;

namespace Priteza.Framework.Util
{
    public static class FileNameGenerator
    {
        public static string GenerateNextFileName(string path)
        {
            // A free path is returned unchanged; otherwise report.txt is followed by report1.txt,
            // report2.txt and so on.
            if (!Exists(path))
                return path;
            // GetDirectoryName returns null for a root path, and Combine rejects null, so empty is
            // used instead.
            string folder = Path.GetDirectoryName(path) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(path);
            string extension = Path.GetExtension(path);
            for (int i = 1; ; i++)
            {
                string candidate = Path.Combine(folder, name + i + extension);
                if (!Exists(candidate))
                    return candidate;
            }
        }

        public static string GenerateNextFileName(string pattern, char placeholder)
        {
            int start = pattern.IndexOf(placeholder);
            if (start < 0)
                return GenerateNextFileName(pattern);
            // Measures the first run of placeholders. For img_###.png with '#', start is 4 and
            // length 3, giving img_001.png, img_002.png and so on; past 999 the name grows to
            // img_1000.png, because PadLeft never truncates.
            int length = 1;
            while (start + length < pattern.Length && pattern[start + length] == placeholder)
                length++;
            string before = pattern.Substring(0, start);
            string after = pattern.Substring(start + length);
            for (int i = 1; ; i++)
            {
                string candidate = before + i.ToString().PadLeft(length, '0') + after;
                if (!Exists(candidate))
                    return candidate;
            }
        }

        public static string GenerateNextFolderName(string path)
        {
            // Trailing separators are stripped, so out\ and out both lead to out1 when out exists.
            string trimmed = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!Exists(trimmed))
                return trimmed;
            for (int i = 1; ; i++)
            {
                string candidate = trimmed + i;
                if (!Exists(candidate))
                    return candidate;
            }
        }

        private static bool Exists(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }
    }
}
