namespace BelviLix.Plugins.UI.Models
{
    public static class Registry
    {
        /// <summary>
        /// Reads a string value of a key given with its root, such as
        /// "HKEY_LOCAL_MACHINE\SOFTWARE\Maker"; false, with an empty value, when there is none.
        /// </summary>
        public static bool ReadString(string keyName, string valueName, out string value)
        {
            value = Microsoft.Win32.Registry.GetValue(keyName, valueName, null) as string;
            if (value == null)
            {
                value = string.Empty;
                return false;
            }
            return true;
        }
    }
}
