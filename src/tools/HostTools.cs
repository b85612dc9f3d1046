using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace WampDomainCreator.tools
{
    /// <summary>
    /// Reads and rewrites the Windows hosts file in place. Writing it normally needs administrator
    /// rights.
    /// </summary>
    public class HostTools
    {
        String hostpath;
        /// <summary>
        /// Group 1 takes everything after an IPv4 address and spaces, including several names or a
        /// trailing comment. Tab-separated lines do not match.
        /// </summary>
        private Regex regex = new Regex("[0-9]+\\.[0-9]+\\.[0-9]+\\.[0-9]+[ ]+(.*)"); 
        public HostTools()
        {
            hostpath = Path.Combine(new string[] { Environment.SystemDirectory, "drivers", "etc", "hosts" });
          
        }
        public void addDomainToHost(string domain)
        {
            //edit host file
            StreamReader reader = new StreamReader(hostpath);
            String textline;
            String fulltext = "";
            while ((textline = reader.ReadLine()) != null)
            {
                // Every line ending is rewritten as Environment.NewLine.
                fulltext += textline + System.Environment.NewLine;
            }
           
            fulltext +="127.0.0.1 "+domain+ System.Environment.NewLine;
            
            reader.Close();
            System.IO.File.WriteAllText(hostpath, fulltext);

        }
        public List<MyDomainInfo> listdomainfromhost()
        {
            List<MyDomainInfo> returnlist = new List<MyDomainInfo>(); 
           
            StreamReader reader = new StreamReader(hostpath);

            String textline = null;
          
           
            while ((textline = reader.ReadLine()) != null)
            {
               
                // Only lines whose first character is '#' are skipped. Indented comments still
                // reach the regex.
                if (textline.StartsWith("#")) continue; //comment ga perlu di baca 
                Match m = regex.Match(textline);
                if (m.Success)
                {
                    try
                    {
                        string domain = m.Groups[1].Value;
                        if (domain != null && domain.Length > 0)
                        {
                            MyDomainInfo info = new MyDomainInfo(domain, textline);
                            returnlist.Add(info);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            reader.Close();
            return returnlist; 
         }
        /// <summary>
        /// Drops every non-comment line equal to fulline, so duplicate lines go together.
        /// </summary>
        public void deleteDomain(string fulline)
        {
            StreamReader reader = new StreamReader(hostpath);
            String textline = null;
            string newconffulltext = "";
            while ((textline = reader.ReadLine()) != null)
            {
                bool skipline = false;
                if (!textline.StartsWith("#"))
                {
                    if (textline == fulline)
                    {
                        skipline = true;//ini biar ga di write
                    }
                                                    
                }
                if (!skipline)
                {
                    newconffulltext += textline + System.Environment.NewLine;
                }
            }

            
            reader.Close();
            System.IO.File.WriteAllText(this.hostpath, newconffulltext); 
        }

        public class MyDomainInfo
        {
            public string fulline;
            public string domain;
            public MyDomainInfo(string domain_,string fullline_)
            {
                fulline = fullline_;
                domain = domain_; 
            }
        }


    }

}
