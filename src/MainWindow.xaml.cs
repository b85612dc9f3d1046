/*
 * Main window that loads the saved httpd.conf path and builds the shared hosts and httpd tools. It
 * then shows one list of domains from hosts and one from httpd.conf. Each list is rebuilt from the
 * files whenever the config path changes, a domain is added, or a row deletes itself through
 * printdomain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Diagnostics;
using WampDomainCreator.tools;
using System.Windows.Input;
using WampDomainCreator.viewchild;

namespace WampDomainCreator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        IniFile inifile;
        public HostTools hosttools;
        public Httpd_tool httpdtools; 

        public MainWindow()
        {
            InitializeComponent();
            inifile = new IniFile();
            // The ini file must be loaded before the path text box is filled and the lists are
            // printed, because both read inival_conffilepath.
            inifile.loadIni();
            hosttools = new HostTools();
            httpdtools = new Httpd_tool(inifile);

            uitbconf.Text = inifile.inival_conffilepath;

            
            printdomain(); 


        }

        /// <summary>
        /// Rebuilds both lists from scratch, which drops any existing rows and their controls.
        /// </summary>
        public void printdomain()
        {
            printdomainHost();
            printdomainHttpd(); 
        }

        public void printdomainHost()
        {
            List<HostTools.MyDomainInfo> mydomainlist = hosttools.listdomainfromhost();
            ui_hostdomain.Children.Clear();
            for(int i =0; i <mydomainlist.Count; i ++)
            {
                HostTools.MyDomainInfo dom = mydomainlist[i];
                string domain = dom.domain;
                // The row keeps the whole hosts line for deletion but displays only the domain;
                // its type stays at the default host type.
                DomainItems item = new DomainItems(this, dom.fulline);

                item.ui_namadomain.Text = domain;
                item.ui_button.Content = "delete";
                ui_hostdomain.Children.Add(item);
            }

           
        }
        public void printdomainHttpd()
        {
            List<string> mydomainlist = httpdtools.getListDomain();
            ui_httpdomain.Children.Clear();
            for (int i = 0; i < mydomainlist.Count; i++)
            {
                string domain =  mydomainlist[i];
                // For httpd rows, the domain name itself is the key that removeDomain matches
                // against the marker line, so it is passed as the config line.
                DomainItems item = new DomainItems(this,domain);
                item.ui_namadomain.Text = domain;
                item.type=DomainItems.TYPE_HTTPD;
                item.ui_button.Content = "delete";
                ui_httpdomain.Children.Add(item);
            }
        }

        private void configselect(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = "httpd.conf";
            if(inifile.inival_conffilepath !=null){
                // The dialog opens in the folder of the saved file only when a path is already
                // set.
                dlg.InitialDirectory = Path.GetDirectoryName(inifile.inival_conffilepath);
            }
            if (dlg.ShowDialog() == true)
            {
                String filepath = dlg.FileName;
                // The path is saved and the lists rebuilt only for an existing file; cancelling
                // leaves the setting unchanged.
                if (File.Exists(filepath))
                {
                    inifile.inival_conffilepath = filepath;
                    uitbconf.Text = filepath; 
                    inifile.saveIni();
                    printdomain();

                }
            }

        }
        private void confighelp(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Pilih alamat file httpd.conf \n Contoh:\nWamppServer : C:/wamp/bin/apache/apache2.4.9/conf \nXAMPP : C:/xampp/apache/conf ");

        }
        private void addclick(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the add window closes, so the refresh runs after a save or a
            // cancel.
            new AddWindow(this).ShowDialog();
            printdomain(); 
        }



        private void clickdev(object sender, MouseButtonEventArgs e)
        {
            // Opens the address with the system's default handler.
            Process.Start("http://developer.example");
        }
    }
}
