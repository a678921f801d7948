// Stand-in for UnityEngine's Application (no engine here): data paths chosen by the host, English, OpenURL/Quit that print.
namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised by every Debug.Log*.</summary>
        public static event LogCallback logMessageReceived;

        public static string persistentDataPath { get; internal set; }

        public static string dataPath { get; internal set; }

        public static SystemLanguage systemLanguage
        {
            // Always English in this stub; Unity reports the device's language.
            get { return SystemLanguage.English; }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address, while Unity opens it, for example in the browser.
            System.Console.WriteLine("[OpenURL] " + url);
        }

        /// <summary>Prints [Quit], saves PlayerPrefs and tells the host through Engine.QuitRequested.</summary>
        public static void Quit()
        {
            // Nothing stops running here, unlike Unity, which closes the player.
            System.Console.WriteLine("[Quit]");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived != null)
            {
                logMessageReceived(condition, stackTrace, type);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("[Log] ", message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message, LogType.Error);
        }

        /// <summary>Prints "[Error] Type: message"; the handlers get the stack trace.</summary>
        public static void LogException(System.Exception exception)
        {
            string condition = exception.GetType().Name + ": " + exception.Message;
            System.Console.WriteLine("[Error] " + condition);
            Application.RaiseLog(condition, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        private static void Write(string prefix, object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            System.Console.WriteLine(prefix + text);
            Application.RaiseLog(text, string.Empty, type);
        }
    }
}
