/*
 * One list row showing a domain name with a delete button. The type field picks whether deletion
 * goes through the hosts tool or the httpd tool. The stored config line is what that tool is
 * given. After a confirmed delete, the main window rebuilds both lists, and this row is discarded.
 */
using System.Windows;
using System.Windows.Controls;

namespace WampDomainCreator.viewchild
{
    /// <summary>
    /// Interaction logic for DomainItems.xaml
    /// </summary>
    public partial class DomainItems : UserControl
    {
        /// <summary>
        /// Defaults to the host type, so only httpd rows have to set it.
        /// </summary>
        public int type = TYPE_HOST;
        public static int TYPE_HOST = 0;
        public static int TYPE_HTTPD = 1;
        MainWindow mainwindow;
        string fullconfigline; 
        public DomainItems(MainWindow mainw, string fullconfiglinein)
        {
            mainwindow = mainw;

            fullconfigline = fullconfiglinein;
            InitializeComponent();

            ui_namadomain.MouseDown += Ui_namadomain_MouseDown;
         
          
            
        }

        void Ui_namadomain_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
           // Clicking the name opens the domain over plain http in the default browser.
           System.Diagnostics.Process.Start("http://" +ui_namadomain.Text);
        }
        private void itemclick(object sender, RoutedEventArgs e)
        {
            // Both branches ask the same confirmation question and differ only in which tool
            // receives fullconfigline: the whole hosts line, or the bare domain name for httpd.
            if(type == TYPE_HOST)
            {
                if (MessageBox.Show("betulan mau delete domain  " + ui_namadomain.Text + " ?", "Confirm", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    mainwindow.hosttools.deleteDomain(fullconfigline);
                    mainwindow.printdomain(); 
                }
            }else{
               
                if (MessageBox.Show("betulan mau delete domain  " + ui_namadomain.Text + " ?", "Confirm", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    mainwindow.httpdtools.removeDomain(fullconfigline);
                    mainwindow.printdomain(); 
                }
            }
        }

       
    }
}
