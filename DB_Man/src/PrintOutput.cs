using System;
using System.Diagnostics;
using System.Threading.Tasks;
using DB_Man.MiscUI;
using MaterialDesignThemes.Wpf;

namespace DB_Man
{
    /// <summary>
    /// Where the table views print to, and what they do with the result.
    /// </summary>
    static class PrintOutput
    {
        /// <summary>
        /// A new PDF under TempDir for each print, so a report still open in a viewer is not in the
        /// way of the next one.
        /// </summary>
        public static string NewFile(string tempDir, string table) => $"{tempDir}{table}-{DateTime.Now:yyyyMMdd-HHmmss}.pdf";

        /// <summary>
        /// Opens the PDF through the shell, as a link is opened, or says that nothing was printed.
        /// </summary>
        public static async Task Show(bool printed, string file)
        {
            if (printed)
            {
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
            else
            {
                await DialogHost.Show(new ErrorDialogControl("Print", "There was nothing to print: no checked row gave a page."), "MainDialogHost");
            }
        }
    }
}
