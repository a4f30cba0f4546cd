/*
 * Resolves an indirect string of the form @file,-id by loading the named module and reading the
 * string resource with that id through Win32 calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ServiceManagerTray
{
    public class ResourceHelper
    {
        /// <summary>
        /// Parse a service description that may contain a resource identifier and attempt to load the string
        /// </summary>
        /// <example>@%SystemRoot%\system32\wiaservc.dll,-10000</example>
        /// <param name="description">Description for the service</param>
        public static string LoadWin32Resource(string description)
        {
            var fields = description.Split(new char[] { ',' });

            // For the example, dropping the first character removes the '@' and leaves
            // %SystemRoot%\system32\wiaservc.dll.
            var filename = fields[0].Substring(1);

            // Dropping the leading '-' turns -10000 into resource id 10000; input without a comma
            // throws here.
            var resourceId = uint.Parse(fields[1].Substring(1));

            filename = Environment.ExpandEnvironmentVariables(filename);

            var library = LoadLibrary(filename);

            StringBuilder buffer = new StringBuilder(1024 + 180);

            LoadString(library, resourceId, buffer, buffer.Capacity + 1);

            // The module is freed right after the string has been copied into the buffer.
            FreeLibrary(library);

            return buffer.ToString();
        }

        #region P/Invoke

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int LoadString(IntPtr hInstance, uint uID, StringBuilder lpBuffer, int nBufferMax);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr LoadLibrary(string lpFileName);
        #endregion
    }
}
