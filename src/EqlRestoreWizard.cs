/*
 * Lets the user pick a backup XML document with a file dialog, then loads the embedded setup image
 * from the assembly and releases it. A failure while loading the image is only written to debug
 * output.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Management;
using Microsoft.ManagementConsole;


namespace ValvoRa
{
	public class EqlRestoreWizard : SolbemexWizardBase
	{
		public EqlRestoreWizard(string title): base(title)
		{
			
		}

        public static void showRestoreWizard(EqlShadowNode node)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = global::ValvoRa.Properties.InternalResources.PARAM_BCKP_FILTER_XML;
            openFileDialog.Title = global::ValvoRa.Properties.Resources.TITLE_SELECT_BCKP_DOC;
            // ShowDialog blocks until the user closes the dialog. The dialog is then disposed
            // without its result or file name being read.
            openFileDialog.ShowDialog();
            openFileDialog.Dispose();

            try
            {
                // The name must match the manifest name of the embedded resource. When it does
                // not, the stream is null, the Bitmap constructor throws, and the catch below
                // handles it.
                System.IO.Stream iconStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ValvoRa.images.setup.jpg");
                System.Drawing.Bitmap setupImage = new System.Drawing.Bitmap(iconStream);
                setupImage.Dispose();
                iconStream.Close();
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("showRestoreWizard > Exception caught. " + ex);
            }
        }

        public static void RestoreWizardHandler(SolbemexWizardPage[] pages)
        {
        }
    }
}
