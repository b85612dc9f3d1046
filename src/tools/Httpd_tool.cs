/*
 * Edits Apache's httpd.conf inside a managed region bounded by MARK_START_CONF and MARK_END_CONF.
 * Inside that region, each domain sits between a line made of MARK_START_DOMAIN plus the domain
 * name and a MARK_END_DOMAIN line. The block text comes from the def.conf template with MYFOLDER
 * and MYDOMAIN substituted. Every method reads the config path from the shared IniFile at call
 * time, so a changed setting takes effect on the next call. Add and remove rewrite the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WampDomainCreator.tools
{
    public class Httpd_tool
    {
        /// <summary>
        /// The domain name follows this marker on the same line, for example
        /// "#ADC_START_DOMAIN:test.local".
        /// </summary>
        public static String MARK_START_DOMAIN = "#ADC_START_DOMAIN:";
        public static String MARK_END_DOMAIN = "#ADC_END_DOMAIN";
        public static String MARK_START_CONF = "#ADC_START_CONF";
        public static String MARK_END_CONF = "#ADC_END_CONF";

        String configtemplate_path;
        IniFile inifiletools;
        String defconf = "";

        public Httpd_tool( IniFile inifilein)
        {
            inifiletools = inifilein;
            configtemplate_path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "def.conf");
            // An existing def.conf is used as is; otherwise a default virtual host template is
            // written there, so it can be edited for later runs.
            if (File.Exists(configtemplate_path))
            {
                defconf = File.ReadAllText(configtemplate_path); 
            }else
            {
                defconf = "<VirtualHost *:80>\n" +
                    "         ServerAdmin webmaster@localhost.com\n" +
                    "         DocumentRoot \"MYFOLDER\"\n" +
                    "         ServerName MYDOMAIN\n" +
                    "          <Directory \"MYFOLDER\">  \n" +
                    "                 Options Indexes FollowSymLinks MultiViews\n" +
                    "                 AllowOverride all\n" +
                    "                 Require all granted\n" +
                    "          </Directory>\n" +
                    "</VirtualHost>\n"; 
                File.WriteAllText(this.configtemplate_path, defconf);
            }
             
            
        }

        /// <summary>
        /// Returns domain names only from marker lines inside the managed region, so
        /// "#ADC_START_DOMAIN:test.local" yields "test.local". A missing config file gives an empty
        /// list.
        /// </summary>
        public List<string> getListDomain()
        {
            List<String> returnlist = new List<string>();

            if (!File.Exists(inifiletools.inival_conffilepath))
            {
                return returnlist; 
            }

            StreamReader reader = new StreamReader(inifiletools.inival_conffilepath);

            String textline;
            bool isstarted= false;
            
            while ((textline = reader.ReadLine()) != null)
            {
                if(textline.StartsWith(MARK_START_CONF))
                {
                    isstarted=true;
                }

                if (textline.StartsWith(MARK_END_CONF))
                {
                    isstarted = false;
                }

                if (isstarted&&textline.StartsWith(MARK_START_DOMAIN))
                {
                    string domain = textline.Substring(MARK_START_DOMAIN.Length);
                    returnlist.Add(domain); 
                    
                }
            }

            reader.Close(); 
            return returnlist; 
        }

        public void addDomain(string domain,string dirpath)
        {
            


            // A missing config file makes adding to httpd a silent no-op, while the hosts entry
            // has already been added.
            if (!File.Exists(inifiletools.inival_conffilepath))
            {
                return;
            }

            String newconffulltext = "";

            StreamReader reader = new StreamReader(inifiletools.inival_conffilepath);

            String textline;
           bool isstarted = false;
           bool isdomainwritten = false; 
            // Guarantees a trailing slash in the template: C:/www/site becomes C:/www/site/ for
            // both DocumentRoot and Directory.
            dirpath = dirpath.EndsWith("/")?dirpath:dirpath+"/";

            String defconfwritten = defconf.Replace("MYFOLDER", dirpath);
            defconfwritten = defconfwritten.Replace("MYDOMAIN", domain);
            while ((textline = reader.ReadLine()) != null)
            {

                if (textline.StartsWith(MARK_START_CONF))
                {
                    isstarted = true;
                }

                if (textline.StartsWith(MARK_END_CONF))
                {
                    isstarted = false;
                }
                // The current line is copied before the insertion check, so the new block lands
                // right after the MARK_START_CONF line. Newer domains therefore appear first in
                // the region.
                newconffulltext += (textline + System.Environment.NewLine);
                if (!isdomainwritten)
                {

                    if (isstarted)
                    {
                        isdomainwritten = true;

                        newconffulltext += (MARK_START_DOMAIN + domain + System.Environment.NewLine);
                            newconffulltext += (defconfwritten + System.Environment.NewLine);
                         newconffulltext+= (MARK_END_DOMAIN + System.Environment.NewLine);
                    }
                }
            }

            reader.Close();

            // If the file has no managed region yet, a complete region holding this one domain is
            // appended at the end.
            if (!isdomainwritten)
            {
                newconffulltext += (MARK_START_CONF + System.Environment.NewLine);
                newconffulltext += (MARK_START_DOMAIN + domain + System.Environment.NewLine);
                newconffulltext += (defconfwritten + System.Environment.NewLine);
                newconffulltext += (MARK_END_DOMAIN + System.Environment.NewLine);
                newconffulltext += (MARK_END_CONF + System.Environment.NewLine);
            }

            System.IO.File.WriteAllText(this.inifiletools.inival_conffilepath, newconffulltext); 

        }


        /// <summary>
        /// Drops every block whose start line exactly equals the marker plus this domain, from that
        /// line through the next line starting with MARK_END_DOMAIN.
        /// </summary>
        public void removeDomain(string domain)
        {
           
            String newconffulltext = "";
            bool skipping = false;
            String textline;
             StreamReader reader = new StreamReader(inifiletools.inival_conffilepath);
  
            while ((textline = reader.ReadLine()) != null)
            {
                if (textline == MARK_START_DOMAIN + domain)
                {
                    skipping = true;
                }

                if (!skipping)
                {
                    newconffulltext += (textline + System.Environment.NewLine);
                }
                // Skipping ends only after the line has been tested, so the end marker itself is
                // also removed.
                if (textline.StartsWith(MARK_END_DOMAIN)) {
                    skipping = false; 
                }
               
             }

            reader.Close();
            System.IO.File.WriteAllText(this.inifiletools.inival_conffilepath, newconffulltext); 

        }


    }


}
