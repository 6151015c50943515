namespace LorleLia
{
    public static class InstallConst
    {
        public const string C_Assembly_Title = "MIROZO Setup Library";
        public const string C_Assembly_Description = "MIROZO EcoSuite Setup Library";
        public const string C_Assembly_Company = "MIROZO Mess- und Regeltechnik";
        public const string C_Assembly_Product = "MIROZO EcoSuite-Setup";
        public const string C_Assembly_Copyright = "Copyright © 2014-2024, MIROZO Mess- und Regeltechnik";
        /// <summary>
        /// The public library version holds the same four-part text as the last private constant
        /// below, written out again rather than referencing it, so the two only agree if both are
        /// edited.
        /// </summary>
        public const string C_InstallLib_Version = "1.0.9.0";

        /// <summary>
        /// These are private, so they are visible only within this class; the third part of the
        /// version rises by one per constant.
        /// </summary>
        private const string C_Version_20190508 = "1.0.0.0";
        private const string C_Version_20191202 = "1.0.1.0";
        private const string C_Version_20200320 = "1.0.2.0";
        private const string C_Version_20210115 = "1.0.3.0";
        private const string C_Version_20210601 = "1.0.4.0";
        private const string C_Version_20211118 = "1.0.5.0";
        private const string C_Version_20220324 = "1.0.6.0";
        private const string C_Version_20221209 = "1.0.7.0";
        private const string C_Version_20240226 = "1.0.8.0";
        private const string C_Version_20241213 = "1.0.9.0";
  }
}
