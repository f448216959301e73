using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace talnenor
{
    public static class Utils
    {
        private static readonly string[] PageExtensions = { ".htm", ".html", ".asp", ".aspx", ".php", ".jsp" };

        /// <summary>
        /// Opens the downloaded installer the way the shell opens a file.
        /// </summary>
        public static void ExecuteInstall(string path)
        {
            try
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch (Win32Exception e)
            {
                MessageBox.Show("The installer could not be started:\r\n" + e.Message, "GalnoTra", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True for an absolute web address of a file, such as .../setup.exe or .../driver.zip;
        /// false for an empty link, a page (.htm, .php and the like) or a link with no extension.
        /// </summary>
        public static bool IsDownloadFile(string link)
        {
            Uri uri;
            if (String.IsNullOrEmpty(link) || !Uri.TryCreate(link, UriKind.Absolute, out uri))
                return false;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeFtp)
                return false;

            string extension = Path.GetExtension(uri.AbsolutePath).ToLowerInvariant();
            return extension.Length > 1 && Array.IndexOf(PageExtensions, extension) < 0;
        }
    }
}
