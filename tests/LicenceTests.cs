/*
 * Runs the licence checks against a config file that starts out absent, so only apps the check
 * treats as free pass, then pins the mapping from application names to licence names and the
 * making and reading back of request and licence strings. The checks write module option lists
 * into the file but never a licence, which the last asserts of the first test confirm.
 */
using System;
using System.Linq;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Licence check, licence strings. No licence that passes the check is made here.
    /// </summary>
    public class LicenceTests : TestEnv
    {
        [Fact]
        public void FreeAppsPassAndEveryOtherAppIsRefused()
        {
            // NewFile only names a file in a new folder, so the config has no sections when the
            // checks begin.
            MyConfigFile ini = new MyConfigFile(NewFile("lic.ini"));
            Assert.True(LicenceUtils.IsLicenceOK(ini, out DateTime dtFree, false, "ES-Calc"));
            Assert.Equal(DateTime.MaxValue, dtFree);
            Assert.False(LicenceUtils.IsLicenceOK(ini, out DateTime dtLic, false, "ES-Reports"));
            // A refused licence reports 1899-12-30, the zero date of OLE automation time, and the
            // module date below is the same day in yyyyMMdd form.
            Assert.Equal(new DateTime(1899, 12, 30), dtLic);
            Assert.Equal("18991230", LicenceUtils.Get_ModuleLicenceDate("ES-Reports", ini));
            Assert.False(LicenceUtils.IsModuleLicenceOk("ES-Reports", ini));
            Assert.True(LicenceUtils.IsOptionLicenceOk("ES-Calc", 0, ini, ""));
            Assert.False(LicenceUtils.IsOptionLicenceOk("ES-Reports", 0, ini, ""));

            // Even when refused, the check hands back the app name and the option list it looked
            // for.
            Assert.False(ESMeteringLicence.IsLicenceOK_Basis(ini, out string sApp, out string[] pOptions));
            Assert.Equal("ES-Metering", sApp);
            Assert.Equal(new[] { "Basis" }, pOptions);
            Assert.False(ESMeteringLicence.IsLicenceOK_ZFA(ini, out sApp, out pOptions));
            Assert.False(ESMeteringLicence.IsLicenceOK_Alarm(ini, out sApp, out pOptions));
            Assert.False(ESMeteringLicence.IsLicenceOK_Report(ini, out sApp, out pOptions));
            Assert.False(ESMeteringLicence.IsLicenceOK_Service(ini, out sApp, out pOptions));

            // the check records the option lists apart from the licences
            Assert.Equal(MIROZOLicence_ModuleOptions.C_MeteringOptions, LicenceUtils.GetModuleOptions("ES-Reports", ini, ""));
            Assert.Equal(new[] { "Enabled" }, LicenceUtils.GetModuleOptions("ES-Calc", ini, ""));
            // After all the checks the file holds only the option section, so LoadAllLicenceData
            // finds no module.
            Assert.Equal(new[] { "LICENSEOPTIONS" }, new ConfigFile(ini.FConfigFile).GetSectionNames());
            Assert.Empty(LicenceUtils.LoadAllLicenceData(ini));
        }

        /// <summary>
        /// In several cases the "ES-" prefix is dropped, and "ES-SomethingLonger" is cut to ten
        /// characters; some apps map to a shared licence name such as Metering, and apps sharing a
        /// licence name can differ in being free.
        /// </summary>
        [Theory]
        [InlineData("ES-IEC60870Srv", "IEC60870", false)]
        [InlineData("ES-DSfG", "DSfGVisu", false)]
        [InlineData("ES-CRM_Mail", "ES-CRM", true)]
        [InlineData("ES-Tools_CallStat", "Metering", true)]
        [InlineData("ES-DataVisu", "Metering", false)]
        [InlineData("ES-TBOrders", "TBOrders", true)]
        [InlineData("ES-SomethingLonger", "SomethingL", false)]
        public void ApplicationsMapToTheirLicenceName(string sApp, string sLicApp, bool bFree)
        {
            Assert.Equal(sLicApp, LicenceUtils.GetLicApplication(sApp));
            Assert.Equal(bFree, LicenceUtils.IsFreeApp(sApp));
        }

        [Fact]
        public void LicenceStringsAreMadeAndReadBackButNotInstalled()
        {
            string sCfg = NewFile("lic7.ini");
            string sRequest = LicenceUtils.GetRequestStringEncoded("ES-Reports", sCfg);
            using (GD_PasswordLvl pLvl = new GD_PasswordLvl())
            {
                Assert.Equal(pLvl.GetRequestStringUncoded(), GD_Password_Utils.GetDecodedString(sRequest));
            }
            // Made strings use only the digits 0 to 5 and the letters A to J.
            Assert.Matches("^[0-5A-J]+$", LicenceUtils.Create_LicenceString("PC1", "ES-Reports", "11000", sCfg));
            Assert.Matches("^[0-5A-J]+$", LicenceUtils.CreateDemoLicenceString("ES-Reports", "20300101", sCfg));

            MyConfigFile ini = new MyConfigFile(sCfg);
            // An empty string is refused without an exception, while a malformed one throws.
            Assert.False(LicenceUtils.WriteLicenseStringToConfig(ini, ""));
            Assert.Throws<Exception>(() => LicenceUtils.WriteLicenseStringToConfig(ini, "ABCD"));
        }

        [Fact]
        public void LoadAllLicenceData_ListsEachModuleOfTheLicenceSection()
        {
            string sCfg = WriteIni("all.ini", "[LICENSE]", "ES-CALC=123", "ES-REPORTS=456");
            AppLicence[] pLic = LicenceUtils.LoadAllLicenceData(new MyConfigFile(sCfg)).ToArray();
            Assert.Equal(new[] { "ES-CALC", "ES-REPORTS" }, pLic.Select(p => p.FAppName));
            // Both modules carry a value yet get different licence types, and the second shows the
            // text for having no licence.
            Assert.Equal(new[] { LicType.ltNoLicence, LicType.ltNotLicenced }, pLic.Select(p => p.FLicType).ToArray());
            Assert.Equal("- Keine -", pLic[1].FLicence);
        }
    }
}
