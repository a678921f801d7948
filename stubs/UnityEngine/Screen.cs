// Stand-in for UnityEngine's Screen, QualitySettings, SystemInfo and ScreenCapture (no engine here): settings kept in memory, real host facts, blank screenshots.
using System;
using System.IO;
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

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture.ToString(); }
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
        /// <summary>A black 1x1 PNG: there is nothing rendered to capture.</summary>
        private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC";

        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String(BlankPng));
        }
    }
}
