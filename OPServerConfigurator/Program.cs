/*
 * Starts the configurator only if the OPC service object can be created, then checks whether the
 * current Windows user is in the Administrators role and warns if not, and finally runs the main
 * form with the product version. The service object and the admin flag are kept in public static
 * fields.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.ServiceProcess;

namespace OPServerConfigurator
{
    static class Program
    {
        /// <summary>
        /// Set once in Main before any form exists; if creation throws, Main returns before any
        /// form is created.
        /// </summary>
        public static OPCTypeLibrary.CAENHVServicesClass opcService;
        /// <summary>
        /// Stays false if the role check throws, so that case also gets the warning below.
        /// </summary>
        public static bool isAdmin;

        /// <summary>
        /// Punto di ingresso principale dell' applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool serverPresent = false;

            try
            {
                /// Creo un oggetto relativo al CAEN HV OPC Service
                opcService = new OPCTypeLibrary.CAENHVServicesClass();
                serverPresent = true;
            }
            catch
            {
                // Any exception from the constructor is reported as the server not being
                // installed.
                System.Windows.Forms.MessageBox.Show("CAENHV OPC Server not present, please install before running CAEN HV OPC Configurator",
                    "CAEN HV OPC Configurator", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            if (!serverPresent)
                return;

            try
            {
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                WindowsPrincipal wp = new WindowsPrincipal(wi);

                isAdmin = wp.IsInRole(WindowsBuiltInRole.Administrator); 
            }
            catch(Exception exp)
            {
                MessageBox.Show(exp.ToString(),"CAEN HV OPC Configurator",MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Only a warning: a non-admin user still gets the form.
            if (!isAdmin)
            {
                MessageBox.Show("Please run CAEN HV OPC Configurator \"as administrator\", \nor you need to restart your computer for the changes \nto take effect.", "CAEN HV OPC Configurator", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                String ver = Application.ProductVersion;
                // Blocks until the form closes.
                Application.Run(new Form1(ver));
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString(), "CAEN HV OPC Configurator", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
