/*
 * Tests for HostTools, Httpd_tool and IniFile, run against throwaway files. The constructor gives
 * each test a new temp directory holding a hosts file under drivers/etc and an httpd.conf. It
 * makes that directory the current one and deletes def.conf beside the assembly. Dispose switches
 * back and removes the directory. The tests check the hosts entries, the ADC marker section that
 * addDomain writes into httpd.conf, and how domains are listed and removed.
 */
using System;
using System.IO;
using WampDomainCreator.tools;
using Xunit;

namespace WampDomainCreator.Tests
{
    // One class, so that no two tests run at once: they share the working directory,
    // where HostTools finds drivers/etc/hosts on Linux, and adc_setting.ini and def.conf beside the test assembly.
    public class ToolsTests : IDisposable
    {
        String olddir;
        String dir;
        String hostsfile;
        String conffile;
        /// <summary>
        /// This file sits beside the assembly rather than in the temp directory, so Dispose never
        /// deletes it; the constructor does.
        /// </summary>
        String defconffile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "def.conf");

        public ToolsTests()
        {
            olddir = Environment.CurrentDirectory;
            // A random name gives each test instance its own directory, so no test sees files left
            // by another.
            dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "drivers", "etc"));
            hostsfile = Path.Combine(dir, "drivers", "etc", "hosts");
            conffile = Path.Combine(dir, "httpd.conf");
            // The commented entry must stay out of the listing, and "one.test" is written with
            // three spaces, which the fulline and deleteDomain tests match exactly.
            File.WriteAllText(hostsfile, "# 127.0.0.1 commented.test\n127.0.0.1   one.test\n");
            File.WriteAllText(conffile, "Listen 80\nServerName localhost\n");
            // With def.conf gone, the first Httpd_tool built in a test finds it missing, which is
            // the case DefConfIsWrittenWhenMissingAndUsedWhenThere checks.
            File.Delete(defconffile);
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            // The old directory is restored first, so the process is no longer inside dir when it
            // is deleted.
            Environment.CurrentDirectory = olddir;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The IniFile is never saved, so pointing it at the temp httpd.conf leaves the real ini
        /// file untouched.
        /// </summary>
        Httpd_tool httpdtool()
        {
            IniFile inifile = new IniFile();
            inifile.inival_conffilepath = conffile;
            return new Httpd_tool(inifile);
        }

        [Fact]
        public void ChosenHttpdConfIsRemembered()
        {
            // The ini file also lives beside the assembly, so it is deleted first to test a start
            // with no saved path.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, IniFile.INIFILENAME));
            IniFile first = new IniFile();
            first.loadIni();
            Assert.Null(first.inival_conffilepath);

            first.inival_conffilepath = conffile;
            first.saveIni();
            IniFile next = new IniFile();
            next.loadIni();
            Assert.Equal(conffile, next.inival_conffilepath);
        }

        [Fact]
        public void HostsListSkipsComments()
        {
            HostTools.MyDomainInfo info = Assert.Single(new HostTools().listdomainfromhost());
            Assert.Equal("one.test", info.domain);
            Assert.Equal("127.0.0.1   one.test", info.fulline);
        }

        [Fact]
        public void HttpdListHoldsOnlyTheAdcSection()
        {
            // before.test and after.test lie outside the START_CONF/END_CONF pair, so only the two
            // domains inside it count.
            File.WriteAllText(conffile, "#ADC_START_DOMAIN:before.test\n#ADC_START_CONF\n#ADC_START_DOMAIN:one.test\n#ADC_END_DOMAIN\n"
                + "#ADC_START_DOMAIN:two.test\n#ADC_END_DOMAIN\n#ADC_END_CONF\n#ADC_START_DOMAIN:after.test\n");
            Assert.Equal(new[] { "one.test", "two.test" }, httpdtool().getListDomain());
        }

        [Fact]
        public void AddDomainWritesHostsAndOneAdcSection()
        {
            HostTools hosttools = new HostTools();
            Httpd_tool tool = httpdtool();
            hosttools.addDomainToHost("a.test");
            tool.addDomain("a.test", "/srv/a");
            hosttools.addDomainToHost("b.test");
            // "/srv/a" gains a trailing slash and "/srv/b/" keeps its single one, as the asserts
            // below expect.
            tool.addDomain("b.test", "/srv/b/");

            Assert.EndsWith("127.0.0.1 a.test" + Environment.NewLine + "127.0.0.1 b.test" + Environment.NewLine, File.ReadAllText(hostsfile));
            String conf = File.ReadAllText(conffile);
            Assert.StartsWith("Listen 80" + Environment.NewLine + "ServerName localhost" + Environment.NewLine + Httpd_tool.MARK_START_CONF, conf);
            // Two pieces mean the start marker appears exactly once, so the second addDomain
            // reused the section.
            Assert.Equal(2, conf.Split(Httpd_tool.MARK_START_CONF).Length);
            Assert.Contains("DocumentRoot \"/srv/a/\"", conf);
            Assert.Contains("<Directory \"/srv/b/\">", conf);
            Assert.Contains("ServerName b.test", conf);
            Assert.DoesNotContain("MYFOLDER", conf);
            Assert.DoesNotContain("MYDOMAIN", conf);
            // The later domain is listed first: b.test, then a.test.
            Assert.Equal(new[] { "b.test", "a.test" }, tool.getListDomain());
        }

        [Fact]
        public void DeleteHostEntryRemovesThatLineOnly()
        {
            File.AppendAllText(hostsfile, "127.0.0.1 two.test\n");
            // The whole stored line, spacing included, is passed, and the file is rewritten using
            // Environment.NewLine.
            new HostTools().deleteDomain("127.0.0.1   one.test");
            Assert.Equal("# 127.0.0.1 commented.test" + Environment.NewLine + "127.0.0.1 two.test" + Environment.NewLine, File.ReadAllText(hostsfile));
        }

        [Fact]
        public void RemoveDomainRemovesThatBlockOnly()
        {
            Httpd_tool tool = httpdtool();
            tool.addDomain("a.test", "/srv/a");
            tool.addDomain("b.test", "/srv/b");
            tool.removeDomain("b.test");

            String conf = File.ReadAllText(conffile);
            Assert.DoesNotContain("b.test", conf);
            Assert.Contains("ServerName a.test", conf);
            Assert.Contains(Httpd_tool.MARK_END_CONF, conf);
            Assert.Equal(new[] { "a.test" }, tool.getListDomain());
        }

        [Fact]
        public void NoHttpdConfChosenWritesAndListsNothing()
        {
            // This IniFile was never loaded, so no conf path is set.
            Httpd_tool unset = new Httpd_tool(new IniFile());
            unset.addDomain("a.test", "/srv/a");
            Assert.Empty(unset.getListDomain());

            File.Delete(conffile);
            Httpd_tool missing = httpdtool();
            missing.addDomain("a.test", "/srv/a");
            Assert.Empty(missing.getListDomain());
            // addDomain must not create a missing conf file.
            Assert.False(File.Exists(conffile));
        }

        [Fact]
        public void DefConfIsWrittenWhenMissingAndUsedWhenThere()
        {
            httpdtool();
            Assert.Contains("ServerName MYDOMAIN", File.ReadAllText(defconffile));

            // A custom template shows that MYDOMAIN and MYFOLDER are replaced, with the folder
            // given a trailing slash.
            File.WriteAllText(defconffile, "Use MYDOMAIN at MYFOLDER");
            httpdtool().addDomain("a.test", "/srv/a");
            Assert.Contains("Use a.test at /srv/a/", File.ReadAllText(conffile));
        }
    }
}
