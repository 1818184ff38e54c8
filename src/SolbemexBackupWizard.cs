using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Interop.SolbemexVssApi;
using ValvoRa.Properties;

namespace ValvoRa
{
    /// <summary>
    /// The wizard frame of the backup and restore paths. Its statics create a smart copy of a
    /// collection and change a stored collection.
    /// </summary>
    public class SolbemexBackupWizard : SolbemexWizardBase
    {
        /// <summary>
        /// The image (from EqlUtil.FindImage) becomes the logo of every page; anything that is not
        /// a bitmap leaves the pages without one.
        /// </summary>
        public SolbemexBackupWizard(string title, object image) : base(title)
        {
            Logo = image as Bitmap;
        }

        /// <summary>
        /// Shows the components page, then the warning pages the collection needs, and on Finish
        /// makes the smart copy with a wait dialog. The pages edit the collection that is passed.
        /// The third argument is false at every caller and is not used.
        /// </summary>
        public static void CreateShadow(SolbemexScopeNode node, EqlCollection collection, bool bReserved)
        {
            SolbemexSnapIn snapIn = (SolbemexSnapIn)node.SnapIn;

            SolbemexBackupWizard wizard = new SolbemexBackupWizard(Resources.TITLE_WIZ_CREATE_COPY,
                EqlUtil.FindImage(InternalResources.LINK_BACKUP_48LOGO));
            wizard.AddWizardPage(new SolbemexBackupComponentsPage(snapIn, collection));

            // The warning pages are chosen from the collection as it stands when the wizard opens;
            // each lists its items when it is shown.
            if (collection.AreThereMissingDependencies)
            {
                wizard.AddWizardPage(new SolbemexBackupMissingDependencyPage(snapIn, collection));
            }
            ArrayList unsupportedWriters = collection.DependentUnsupportedWritersThatShareVolumesIncludedInCollection;
            if (unsupportedWriters != null && unsupportedWriters.Count > 0)
            {
                wizard.AddWizardPage(new SolbemexBackupUnsupportedWriterPage(snapIn, collection));
            }

            wizard.InitPages();
            wizard.ShowDialog();
            if (wizard.CachedDialogResult != DialogResult.OK)
            {
                EqlUtil.DebugMessage("CreateShadow > User cancelled.");
                return;
            }

            bool replica = (collection.m_eqlSnapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA);
            SolbemexWaitDialog waitDialog = new SolbemexWaitDialog(
                replica ? Resources.TITLE_WIZ_CREATING_REPLICA : Resources.TITLE_WIZ_CREATING_COPY);

            try
            {
                // A copy made by hand belongs to no schedule.
                EqlRequestor.DoBackup(collection, waitDialog, "");
                waitDialog.Operation = replica ? Resources.MSG_PROGRS_REPLICA_CREATED : Resources.MSG_PROGRS_COPY_CREATED;
                waitDialog.WaitForUser();
            }
            catch (Exception e)
            {
                // The failing step's text goes with the error, as the restore paths do.
                e.Source = waitDialog.Operation;
                waitDialog.Close();
                EqlUtil.DebugMessage("CreateShadow > Exception caught. " + e);
                node.ShowErrorMsg(Resources.MSG_ERR_CREATING_COPY, e);
            }
            finally
            {
                waitDialog.Close();
                EqlRequestor.ShadowsStale = true;
                snapIn.ValidateTree();
            }
        }

        /// <summary>
        /// Shows the name and components pages over a copy read from the collection's file, and on
        /// Finish saves it in the collection's file, or as &lt;collection folder&gt;\&lt;name&gt;.bcc
        /// when it was renamed. Cancel leaves the collection as it was.
        /// </summary>
        public static void ModifyCollection(SolbemexScopeNode node, EqlCollection collection)
        {
            SolbemexSnapIn snapIn = (SolbemexSnapIn)node.SnapIn;

            try
            {
                EqlCollection edited = new EqlCollection(collection.m_documentPath);
                edited.LoadSettings();

                // The name page refuses the name of any listed collection, so the collection
                // being changed leaves the list while the wizard is open (the list is read again
                // afterwards).
                EqlRequestor.Collections.Remove(EqlRequestor.FindCollection(collection.m_collectionName));

                SolbemexBackupWizard wizard = new SolbemexBackupWizard(Resources.TITLE_MOD_COLL,
                    EqlUtil.FindImage(InternalResources.LINK_BACKUP_48LOGO));
                wizard.AddWizardPage(new EqlBackupNamePage(snapIn, edited));
                wizard.AddWizardPage(new SolbemexBackupComponentsPage(snapIn, edited));
                wizard.InitPages();
                wizard.ShowDialog();
                if (wizard.CachedDialogResult != DialogResult.OK)
                {
                    EqlUtil.DebugMessage("ModifyCollection > User cancelled.");
                    return;
                }

                // The same name is saved over the collection's own file; a new name gets a new
                // file, and the old one goes once the new one is written.
                if (String.Equals(edited.m_collectionName, collection.m_collectionName, StringComparison.OrdinalIgnoreCase))
                {
                    edited.SaveSettings(collection.m_documentPath);
                }
                else
                {
                    edited.SaveSettings(EqlSettings.s_collectionFolder + "\\" + edited.m_collectionName + ".bcc");
                    collection.DeleteCollection();
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ModifyCollection > Exception caught. " + e);
                node.ShowErrorMsg(Resources.MSG_ERR_PROGRS_MOD_COLL, e);
            }
            finally
            {
                EqlRequestor.CollectionsStale = true;
                snapIn.ValidateTree();
            }
        }
    }
}
