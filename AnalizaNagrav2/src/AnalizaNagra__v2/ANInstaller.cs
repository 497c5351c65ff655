/*
 * Installer run by install tooling because of RunInstaller(true); after the normal install steps
 * it encrypts one section of the installed program's configuration file. The section name,
 * protection provider name and program path come from the install context parameters sectionName,
 * provName and assemblypath.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;

namespace AnalizaNagrań_v2
{
    [RunInstaller(true)]
    public class ANInstaller : Installer
    {
        private IContainer components;

        public ANInstaller()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            string sectionName = Context.Parameters["sectionName"];
            string provName = Context.Parameters["provName"];
            string path = Context.Parameters["assemblypath"];
            this.ProtectSection(sectionName, provName, path);
        }


        private void ProtectSection(string sectionName, string provName, string exeFilePath)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(exeFilePath);

            ConfigurationSection appSettings = config.GetSection(sectionName);
            // An already protected section is not protected again; ForceSave makes the section be
            // written even when nothing in it changed, and only modified parts are saved.
            if (!appSettings.SectionInformation.IsProtected)
            {
                appSettings.SectionInformation.ProtectSection(provName);
            }
            appSettings.SectionInformation.ForceSave = true;
            config.Save(ConfigurationSaveMode.Modified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }

}
