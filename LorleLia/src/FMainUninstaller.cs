using System;
using System.Threading;
using System.Windows.Forms;
using Utilities;

namespace LorleLia {
    /// <summary>
    /// Main window: waits for the product's uninstaller, then removes the install folder it left
    /// behind, showing each step in the status label, and closes itself.
    /// </summary>
    public partial class FMainUninstaller : Form {
        private readonly string _sProduct;
        private readonly string _sDir;     // folder holding this program; its .log files tell whether the uninstaller still runs

        public FMainUninstaller(string sProduct) {
            InitializeComponent();
            this.Text = InstallConst.C_Assembly_Title;
            _sProduct = sProduct;
            _sDir = Application.StartupPath;
        }

        private void FMainUninstaller_Shown(object sender, EventArgs e) {
            new Thread(Uninstall) { IsBackground = true }.Start();
        }

        private void Uninstall() {
            // Nothing is logged before the wait ends: the wait counts the .log files in _sDir.
            ShowStatus(string.Format("Waiting for the uninstaller of {0} ...", _sProduct));
            if (UninstallUtils.WaitForUninstaller(_sDir, _sProduct)) {
                string sDirTarget;
                RegistryUtils.ReadProductInstallDir(_sProduct, out sDirTarget);
                ShowStep(string.Format("Install folder of {0}: {1}", _sProduct, sDirTarget));
                if (UninstallUtils.CanDeleteUserFiles(_sDir, _sProduct, sDirTarget)) {
                    ShowStep(string.Format("Deleting {0}", sDirTarget));
                    UninstallUtils.DeleteDirectory(sDirTarget);
                }
            } else {
                ShowStep(string.Format("The uninstaller of {0} did not finish in time.", _sProduct));
            }
            this.BeginInvoke((Action)this.Close);
        }

        private void ShowStep(string sMsg) {
            ShowStatus(sMsg);
            UninstallUtils.WriteInfoLog(_sDir, sMsg);
        }

        private void ShowStatus(string sMsg) {
            this.BeginInvoke((Action)(() => lblStatus.Text = sMsg));
        }
    }
}
