/*
 * Persists every public field whose name starts with "inival_" as a "fieldname:value" line in
 * adc_setting.ini in the application folder. Reflection finds these fields, so adding a prefixed
 * public string field is enough to have it saved and loaded. loadIni fills the fields from the
 * file, and saveIni replaces the file with their current values.
 */
using System;
using System.IO;
using System.Reflection;

namespace WampDomainCreator.tools
{
    public class IniFile
    {
        public static String INIFILENAME = "adc_setting.ini";

        public static String PREFIXVAR = "inival_"; 

        private String appfolder;
        private String inifilepath;
        
        public String inival_conffilepath; 
        public IniFile()
        {
            appfolder = AppDomain.CurrentDomain.BaseDirectory;
            inifilepath = Path.Combine(new string[] { appfolder, INIFILENAME });
        }
        public void loadIni()
        {
            // Without the file, every prefixed field keeps its current value.
            if (!File.Exists(inifilepath))
            {
                return;
            }
            StreamReader reader = new StreamReader(inifilepath);
            String textline;
            FieldInfo[] allfields = this.GetType().GetFields();
            while((textline = reader.ReadLine()) !=null){
               

                // A failure while setting a field skips the rest of that line only; reading
                // continues with the next line.
                try
                {

                    foreach(FieldInfo info in allfields){

                        string fieldname = info.Name;
                        if (fieldname.StartsWith(PREFIXVAR))
                        {
                            string keyname = fieldname + ":";
                            // The text after the key becomes the value, for example
                            // "inival_conffilepath:C:/xampp/apache/conf/httpd.conf". If a key
                            // appears on several lines, the later line wins.
                            if (textline.StartsWith(keyname))
                            {
                                string val = textline.Substring(keyname.Length);

                                info.SetValue(this, val);
                            }
                        }
                    }
                }
                catch
                {
                }

            }
            reader.Close();
        }

        public void saveIni()
        {
            
            string fulltextsave = "";


            try
            {
                foreach (FieldInfo info in this.GetType().GetFields())
                {
                    string fieldname = info.Name;
                    if (fieldname.StartsWith(PREFIXVAR))
                    {
                        string keyname = fieldname + ":";
                       // The cast assumes prefixed fields are strings. Null values are left out,
                       // so they stay unset after the next load.
                       String valueis =(String) info.GetValue(this);
                       if (valueis != null)
                       {
                           fulltextsave += (keyname + valueis + System.Environment.NewLine);
                       }
                    }
                }
            }
            catch
            {
                
            }

     

            // The file is rewritten even if collecting values stopped early, holding whatever was
            // gathered before the exception.
            System.IO.File.WriteAllText(inifilepath, fulltextsave); 
          

        }
    }
}
