/*
 * Dialog content that reports which Java runtime is installed. On construction it runs "java
 * -version" in a hidden window with its output redirected, and passes the first line of standard
 * error to AddLine, which appends it to the Description text. If the process cannot be started, a
 * short note is appended instead. HandleLinkClick opens a clicked hyperlink's target through the
 * shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics;
using System.ComponentModel;
namespace DB_Man.MiscUI
{
    /// <summary>
    /// Interaction logic for JavaUpdateControl.xaml
    /// </summary>
    public partial class JavaUpdateControl : UserControl
    {

        public JavaUpdateControl(string oldVersion = "")
        {
            InitializeComponent();
            GetJavaVersion();
        }

        public void AddLine(string txt)
        {
            // Each entry starts with a newline, so it goes on its own line below any text already
            // in Description.
            Description.Text += "\n" + txt;
        }

        private void HandleLinkClick(object sender, RoutedEventArgs e)
        {
            //Opens the hyperlink target in the default browser
            var link = (Hyperlink)sender;
            var navUri = link.NavigateUri.ToString();
            // With UseShellExecute set to true, the operating system opens the URI with its
            // registered handler, because a link is not an executable that can be started
            // directly.
            Process.Start(new ProcessStartInfo(navUri) { UseShellExecute = true });
            // Marking the event handled stops the click from routing any further.
            e.Handled = true;
        }

        private void GetJavaVersion()
        {
            using Process myProcess = new Process();
            myProcess.StartInfo.FileName = "java";
            myProcess.StartInfo.Arguments = "-version";
            myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            myProcess.StartInfo.RedirectStandardOutput = true;
            myProcess.StartInfo.RedirectStandardError = true;

            try
            {
                myProcess.Start();
                // The java launcher writes its version banner to standard error rather than
                // standard output, so only stderr's first line is read. If stderr is empty,
                // ReadLine returns null and only a newline is appended.
                string versionLine = myProcess.StandardError.ReadLine();
                AddLine(versionLine);
                myProcess.WaitForExit();
            }
            catch (Win32Exception ex)
            {
                // Only error 2 (file not found) is reported as "Java Not Found". Any other
                // Win32Exception falls through to the unknown note.
                if (ex.NativeErrorCode == 2)
                {
                    AddLine("Java Not Found");
                }
                else
                {
                    AddLine("Unknown Exception Occurred");
                }
            }
            catch (Exception)
            {
                AddLine("Unknown Exception Occurred");
            }
        }
    }
}
