// Stand-in for UnityEngine's Screen, QualitySettings, SystemInfo and ScreenCapture (no engine here): settings kept in memory, real host facts, blank screenshots.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Clear()
        {
            SetResolution(1920, 1080, true);
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;

        internal static void Clear()
        {
            vSyncCount = 1;
            shadows = ShadowQuality.All;
        }
    }

    /// <summary>Facts about the machine the process runs on.</summary>
    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "PC (" + RuntimeInformation.OSArchitecture + ")"; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        /// <summary>The CPU model from /proc/cpuinfo where there is one, else the architecture.</summary>
        public static string processorType
        {
            get
            {
                try
                {
                    if (File.Exists("/proc/cpuinfo"))
                    {
                        foreach (string line in File.ReadLines("/proc/cpuinfo"))
                        {
                            if (line.StartsWith("model name", StringComparison.Ordinal))
                            {
                                return line.Substring(line.IndexOf(':') + 1).Trim();
                            }
                        }
                    }
                }
                catch (IOException)
                {
                }
                return RuntimeInformation.ProcessArchitecture.ToString();
            }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        /// <summary>Megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        /// <summary>No renderer here: Unity reports the same name when it runs without graphics.</summary>
        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static int graphicsMemorySize
        {
            get { return 0; }
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size times superSize (there is nothing rendered to capture).</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = Math.Max(1, superSize);
            Png.WriteBlank(filename, Screen.width * scale, Screen.height * scale);
        }
    }

    /// <summary>Minimal PNG writing: a black RGB image.</summary>
    internal static class Png
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] _crcTable;

        internal static void WriteBlank(string path, int width, int height)
        {
            using (FileStream file = File.Create(path))
            {
                file.Write(Signature, 0, Signature.Length);
                byte[] header = new byte[13];
                WriteInt(header, 0, width);
                WriteInt(header, 4, height);
                header[8] = 8;
                header[9] = 2;
                WriteChunk(file, "IHDR", header);
                using (MemoryStream data = new MemoryStream())
                {
                    using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Fastest, true))
                    {
                        byte[] row = new byte[1 + width * 3];
                        for (int y = 0; y < height; y++)
                        {
                            zlib.Write(row, 0, row.Length);
                        }
                    }
                    WriteChunk(file, "IDAT", data.ToArray());
                }
                WriteChunk(file, "IEND", new byte[0]);
            }
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteInt(length, 0, data.Length);
            stream.Write(length, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                typeAndData[i] = (byte)type[i];
            }
            Array.Copy(data, 0, typeAndData, 4, data.Length);
            stream.Write(typeAndData, 0, typeAndData.Length);
            byte[] crc = new byte[4];
            WriteInt(crc, 0, (int)Crc(typeAndData));
            stream.Write(crc, 0, 4);
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint Crc(byte[] bytes)
        {
            if (_crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                _crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in bytes)
            {
                crc = _crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
