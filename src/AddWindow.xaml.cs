/*
 * Collects a domain name and a folder, then registers the domain through the main window's shared
 * hosts and httpd tools. Save checks the input first and returns early with a message if it fails.
 * If the folder has no index page, Save writes a small test page there. It then adds the domain to
 * hosts and to the httpd configuration, and closes the window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using WampDomainCreator.tools;

namespace WampDomainCreator
{
    /// <summary>
    /// Interaction logic for AddWindow.xaml
    /// </summary>
    public partial class AddWindow : Window
    {

        /// <summary>
        /// These are the main window's own instances, so the main window sees every change made
        /// here.
        /// </summary>
        private HostTools hosttools;
        private Httpd_tool httpdtools;
        public AddWindow(MainWindow mwindowin)
        {
            this.hosttools = mwindowin.hosttools;
            this.httpdtools = mwindowin.httpdtools; 
            InitializeComponent();
           
        }
        private void selecdyrectory(object sender, RoutedEventArgs e)
        {
            // A save dialog stands in for a folder picker: only the directory part of the chosen
            // path is kept. For example, C:\www\site\justname becomes C:/www/site.
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = "justname";
            if (dlg.ShowDialog() == true)
            {
                String dirpath = Path.GetDirectoryName(dlg.FileName);
                dirpath = dirpath.Replace("\\", "/");
                ui_directory.Text = dirpath; 
            }
        }
        private void Save(object sender, RoutedEventArgs e)
        {
            string domain = ui_domain.Text;
            string dirpath = ui_directory.Text;

            string  errormsg = "";
            if (domain == null || domain.Length<3)
            {
                errormsg += "Silahkan isikan domain"+System.Environment.NewLine; 
            }
            if(dirpath == null||dirpath.Length<3)
            {
                errormsg += "Directory belum di pilih";  
            }
            // Either message is longer than three characters, so any failed check stops the save
            // here.
            if(errormsg.Length>3)
            {
                MessageBox.Show(errormsg);
                return;
            }


            bool fileexists = false;

            if (File.Exists(Path.Combine(dirpath, "index.html"))) fileexists = true;
             if (File.Exists(Path.Combine(dirpath, "index.php"))) fileexists = true;
              if (File.Exists(Path.Combine(dirpath, "index.jsp"))) fileexists = true;

              // Spaces are removed and the name is lowercased only after validation, so " My Site"
              // is stored as "mysite".
              domain = domain.Replace(" ", "");
              domain = domain.ToLower(); 
            if(!fileexists)
            {
                string htmlcontent = "<html><body style=\"text-align:center\"><h1>Apache Domain Creator</h1>Test Page " +
                    domain +"</body></html>";
                System.IO.File.WriteAllText(Path.Combine(dirpath, "index.html"), htmlcontent);
            }
           

            // The hosts entry is added before the httpd entry; the caller refreshes both lists
            // once this modal window closes.
            hosttools.addDomainToHost(domain);
            httpdtools.addDomain(domain, dirpath);
            this.Close(); 
        }
    }
}
