using System.Configuration;
using Gtk;

namespace ModelFileManager
{
    /// <summary>
    /// Settings and message boxes of the GTK# front end.
    /// </summary>
    static partial class Common
    {
        /// <summary>
        /// Returns the appSettings value of key from the config file given on the command line,
        /// or from ModelFileManager.exe.config when config is null; "" when the key is absent.
        /// </summary>
        public static string ConfigAppSetting(Configuration config, string key)
        {
            string value;
            if (config == null)
                value = ConfigurationManager.AppSettings[key];
            else
            {
                KeyValueConfigurationElement setting = config.AppSettings.Settings[key];
                value = setting == null ? null : setting.Value;
            }
            return value ?? "";
        }

        public static void MessageBoxInfo(Window parent, string message)
        {
            ShowMessage(parent, MessageType.Info, ButtonsType.Ok, message);
        }

        public static void MessageBoxError(Window parent, string message)
        {
            ShowMessage(parent, MessageType.Error, ButtonsType.Ok, message);
        }

        /// <summary>
        /// Asks a question with Yes and No; true on Yes.
        /// </summary>
        public static bool MessageBoxYesNo(Window parent, string message)
        {
            return ShowMessage(parent, MessageType.Question, ButtonsType.YesNo, message) == ResponseType.Yes;
        }

        /// <summary>
        /// Asks for confirmation with Yes and No; true on Yes.
        /// </summary>
        public static bool MessageBoxConfirm(Window parent, string message)
        {
            return ShowMessage(parent, MessageType.Warning, ButtonsType.YesNo, message) == ResponseType.Yes;
        }

        private static ResponseType ShowMessage(Window parent, MessageType type, ButtonsType buttons, string message)
        {
            MessageDialog dialog = new MessageDialog(parent, DialogFlags.Modal, type, buttons, message);
            ResponseType response = (ResponseType)dialog.Run();
            dialog.Destroy();
            return response;
        }
    }
}
