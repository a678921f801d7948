// Stand-in for UnityEngine's small enums and constants (no engine here): KeyCode, SystemLanguage, LogType, SleepTimeout, ShadowQuality.
namespace UnityEngine
{
    public enum KeyCode
    {
        Print = 316
    }

    public enum SystemLanguage
    {
        Belarusian = 3,
        English = 10,
        Russian = 30,
        Ukrainian = 38
    }

    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ShadowQuality
    {
        Disable = 0,
        All = 2
    }
}
