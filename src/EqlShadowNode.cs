/*
 * Represents one shadow copy set (a SolbemexShadow) as a console scope node, offering actions that
 * fit its state and carrying them out. The constructor decides which actions appear. It looks at
 * whether the set is broken or imported, its snapshot type, its shadow type and its writer
 * components, and tags each action with a string. OnAction splits that tag and dispatches to one
 * of the menu handlers. CreateChildren parses the backup document when needed and adds one child
 * node per snapshot. Handlers that change the set then mark the EqlRequestor and SolbemexWMI
 * caches stale and call ValidateTree so the tree is rebuilt.
 */
using System;
using Microsoft.ManagementConsole;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
   /// <summary>
   /// Every handler works on the single shadow held in m_shadow. The constructor has already
   /// decided which handlers the user can reach through the action tags.
   /// </summary>
   public class EqlShadowNode : SolbemexScopeNode
   {
      /// <summary>
      /// This is the backing store for the DataObject override. It is filled by the DataObject
      /// setter in the constructor and read by every handler.
      /// </summary>
      public SolbemexShadow m_shadow;

      //
      // CTOR
      //
      public EqlShadowNode( SolbemexShadow shadow, string parentNodeID )
         : base()
      {
         // This goes through the overridden setter and fills m_shadow. It must come first because
         // the Break-action loop below reads m_shadow rather than the shadow parameter.
         DataObject = shadow;
         DisplayName = shadow.Label;
         // The ID is the parent ID, a dot and the label. For example, parent "Root" and label
         // "Set1" give "Root.Set1". Child snapshot nodes receive this ID in CreateChildren.
         NodeID = parentNodeID + "." + DisplayName;
         ImageIndex = SelectedImageIndex = shadow.ImageIndex;

         // Computed once here and reused by the replica branch, the restore-all branch and the
         // restore-as-new-DB branch below.
         bool bSQLShadow = shadow.IsSQLShadow();

         AddView(Properties.Resources.LBL_VIEW_SHADOW_NODE, typeof(EqlShadowView));

         // A broken set gets none of the break, mount or restore actions. The only actions it can
         // get are Delete (when it is not a replica) and View Backup Document.
         if(shadow.m_broken == false)
         {
            // Imported non-replica sets get Break. Replica sets take the next branch whether they
            // are imported or not, and everything else gets Import and Mount.
            if((shadow.Imported == true) && (shadow.m_snapshotType != _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA))
            {
               // Break starts enabled and is only switched off by the snapshot scan below.
               Microsoft.ManagementConsole.Action action =
                  new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_BREAK_COPY_SET,
                  Properties.Resources.DESC_BREAK_COPY_SET,
                  (int)EqlResourceIndex.cBreakShadow,
                  "BreakShadow");

               // Break is disabled as soon as one snapshot has no ExposedName while its properties
               // still carry an exposed name. If no snapshot matches that case, the action stays
               // enabled.
               foreach (SolbemexSnapshot snapshot in m_shadow.m_snapshots)
               {
                   if (snapshot.ExposedName == null) // only if no drive letter assigned
                   {
                       if (snapshot.m_properties.m_pwszExposedName != null)
                       {
                           action.Enabled = false;
                           break;
                       }
                   }
               }

               ActionsPaneItems.Add(action);
            }
            else if (shadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
            {
               // If IsInvalidSnapshot throws, the exception is only logged and status keeps its
               // initial value. The later comparisons against READABLE_ON_MOUNT then decide from
               // that value.
               EQL_SNAPSHOT_STATUS status = 0;
               try
               {
                  shadow.IsInvalidSnapshot(ref status);
               }
               catch (Exception ex)
               {
                  EqlUtil.DebugMessage("EqlShadowNode.CTOR > IsInvalidSnapshot threw exception. " + ex);
               }

               // Demote option is available after it has been imported
               if (shadow.Imported )
               {
                  // The DemoteReplica tag is routed by OnAction to DeleteMenuHandler, which shows
                  // the unmount wording for replicas.
                  Microsoft.ManagementConsole.Action action =
                     new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_UNMOUNT_REPLICA,
                     Properties.Resources.DESC_UNMOUNT_REPLICA,
                     (int)EqlResourceIndex.cUnmountNDeleteShadow,
                     "DemoteReplica");

                  ActionsPaneItems.Add(action);
               }
               else
               {
                  Microsoft.ManagementConsole.Action item =
                     new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_MOUNT_REPLICA,
                     Properties.Resources.DESC_MOUNT_REPLICA,
                     (int)EqlResourceIndex.cImportNMountShadow,
                     "ImportAndMountShadow");

                  // Any status other than READABLE_ON_MOUNT leaves the item visible but disabled.
                  // The status text is appended to its name, giving a name such as "Mount (status
                  // text)".
                  if (status != EQL_SNAPSHOT_STATUS.EQL_VSS_SNAPSHOT_STATUS_READABLE_ON_MOUNT)
                  {
                     item.Enabled = false;
                     item.DisplayName += " (" + EqlRequestor.GetSnapshotStatusText(status) + ")";
                  }

                  ActionsPaneItems.Add(item);

                  // For VSS aware writers. If user has selected  Restore DBs option
                  // when creating Backup/Restore Tasks, then give user option to restore
                  // the selected DBs as new
                  if (bSQLShadow && shadow.m_writerComponents.Count > 0)
                  {
                     // The RestoreReplicaAsNewDB tag goes to the same handler as RestoreAsNewDB.
                     // That handler takes the replica path from the snapshot type.
                     item = new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_CLONE_RESTORE_NEW_DB,
                        Properties.Resources.DESC_CLONE_RESTORE_NEW_DB,
                        -1,
                        "RestoreReplicaAsNewDB");

                     // The same status gate as the mount item, so both replica actions are enabled
                     // or disabled together.
                     if (status != EQL_SNAPSHOT_STATUS.EQL_VSS_SNAPSHOT_STATUS_READABLE_ON_MOUNT)
                     {
                        item.Enabled = false;
                        item.DisplayName += " (" + EqlRequestor.GetSnapshotStatusText(status) + ")";
                     }

                     ActionsPaneItems.Add(item);
                  }
               }
            }
            else
            {
               // Import and Mount for a non-imported, non-replica set is always added enabled. The
               // wizard in ImportAndMountMenuHandler does the remaining checks.
               Microsoft.ManagementConsole.ActionsPaneItem item =
                  new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_IMPORT_AND_MOUNT_COPY_SET,
                  Properties.Resources.DESC_IMPORT_AND_MOUNT_COPY_SET,
                  (int)EqlResourceIndex.cImportNMountShadow,
                  "ImportAndMountShadow");

               ActionsPaneItems.Add(item);
            }

            // Restore actions are offered only for copy-type sets whose snapshot type is
            // differential. Restoring a single component is possible whether or not the set is
            // imported.
            if (shadow.m_shadowType == _VSS_SHADOW_TYPE.VSS_CT_COPY
               && shadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL
               )
            {
               ActionsPaneItems.Add(new Microsoft.ManagementConsole.ActionSeparator());

               if (shadow.m_writerComponents.Count > 0)
               {
                  // Each component that is selectable for restore on a SQL shadow gets its own
                  // action. Its name goes into both the display text and the tag, for example the
                  // tag "RestoreComponent My DB".
                  foreach (WMComponent wmc in shadow.m_writerComponents)
                  {
                     // The leading space separates the tag from the component name. OnAction
                     // splits at the first space and passes the rest on as the component name.
                     string compName = " " + wmc.m_strName;

                     // need to change the capablity depending on the writer type
                     if ( wmc.m_selectableForRestore && shadow.IsSQLShadow() )
                     {
                        Microsoft.ManagementConsole.ActionsPaneItem item =
                           new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_RESTORE_DB + compName,
                           Properties.Resources.DESC_RESTORE_DB,
                           (int)EqlResourceIndex.cRestoreBackup,
                           "RestoreComponent" + compName);

                        ActionsPaneItems.Add(item);
                     }
                  }
               }

               // Restoring the whole set is offered only while the set is not imported. A SQL
               // shadow gets Restore All Databases and any other shadow gets Restore Volume, and
               // both use the RestoreShadow tag.
               if (!shadow.Imported)
               {
                  if (bSQLShadow)
                  {
                     Microsoft.ManagementConsole.ActionsPaneItem item =
                        new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_RESTORE_ALL_DB,
                        Properties.Resources.DESC_RESTORE_DB,
                        (int)EqlResourceIndex.cRestoreBackup,
                        "RestoreShadow");

                     ActionsPaneItems.Add(item);
                  }
                  else
                  {
                     Microsoft.ManagementConsole.ActionsPaneItem item =
                        new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_RESTORE_VOL,
                        Properties.Resources.DESC_RESTORE_VOL,
                        (int)EqlResourceIndex.cRestoreVol,
                        "RestoreShadow");

                     ActionsPaneItems.Add(item);
                  }
               }
            }

            // Restore As New DB for non-replica sets requires a copy-type shadow that is not
            // imported. Unlike the block above, it does not require the differential snapshot
            // type.
            if (shadow.m_shadowType == _VSS_SHADOW_TYPE.VSS_CT_COPY
               && shadow.m_snapshotType != _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA
               && !shadow.Imported
               )
            {
               // VSS aware writers only.
               if (bSQLShadow && 0 < shadow.m_writerComponents.Count)
               {
                  Microsoft.ManagementConsole.ActionsPaneItem item =
                     new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_RESTORE_NEW_DB,
                     Properties.Resources.DESC_RESTORE_NEW_DB,
                     (int)EqlResourceIndex.cRestoreBackup,
                     "RestoreAsNewDB");

                  ActionsPaneItems.Add(item);
               }
            }
         }

         // Replicas never get Delete. An imported replica reaches the same handler through
         // DemoteReplica instead.
         if (shadow.m_snapshotType != _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
         {
            // The separator is skipped for a broken set, because no actions were added above it in
            // that case.
            if (shadow.m_broken == false)
               ActionsPaneItems.Add(new Microsoft.ManagementConsole.ActionSeparator());

            Microsoft.ManagementConsole.ActionsPaneItem delItem =
               new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_DEL_COPY_SET,
               Properties.Resources.DESC_DEL_COPY_SET,
               (int)EqlResourceIndex.cDeleteShadow,
               "DeleteShadow");

            ActionsPaneItems.Add(delItem);
         }

         // View Backup Document appears only when a document path is known, since its handler
         // reads that file.
         if (shadow.m_documentPath != null)
         {
            ActionsPaneItems.Add(new Microsoft.ManagementConsole.ActionSeparator());

            Microsoft.ManagementConsole.ActionsPaneItem docItem =
            new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_VIEW_BCKP_DOC,
            Properties.Resources.DESC_VIEW_BCKP_DOC,
            (int)EqlResourceIndex.cViewBackupDoc,
            "ViewBackupDoc");

            ActionsPaneItems.Add(docItem);
         }

         // Children are built now without forcing a re-parse. An already loaded shadow therefore
         // reuses its current snapshot list.
         CreateChildren(false);
      } // CTOR

      // IActionsPaneClientNotify client overridden properties

      public override object DataObject
      {
         get
         {
            return m_shadow;
         }
         set
         {
            // The cast throws InvalidCastException if anything other than a SolbemexShadow is
            // assigned.
            m_shadow = (SolbemexShadow)value;
         }
      }

      // PROPERTY OVERRIDES

      protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
      {
         // The tag was set as a string by the constructor, so this cast assumes only this node's
         // own actions arrive here.
         string choice = (string)action.Tag;
         // Tags have the form "Verb" or "Verb Name". Only arr[0] picks the handler, and arr[1]
         // (the whole name, spaces included) exists only for RestoreComponent tags.
         string[] arr = choice.Split(new char[] { ' ' }, 2);

         // A tag that matches no case falls to default and does nothing.
         switch (arr[0])
         {
            case "BreakShadow":
               BreakMenuHandler();
               break;
            case "DeleteShadow":
            case "DemoteReplica":
               DeleteMenuHandler();
               break;
            case "ImportAndMountShadow":
               ImportAndMountMenuHandler();
               break;
            case "RestoreShadow":
               RestoreMenuHandler();
               break;
            case "RestoreComponent":
               RestoreComponentMenuHandler(arr[1]);
               break;
            case "RestoreAsNewDB":
            case "RestoreReplicaAsNewDB":
               RestoreAsNewDBMenuHandler();
               break;
            case "ViewBackupDoc":
               ViewDocumentMenuHandler();
               break;
            default:
               break;
         }
      }

      /// <summary>
      /// Create children or refresh children from the tree
      /// </summary>
      public override void CreateChildren(bool forceRepoll)
      {
         // The wait cursor is reset in the finally block, even when parsing or adding a child
         // fails.
         Cursor.Current = Cursors.WaitCursor;

         try
         {
            // The backup document is parsed only when the shadow is not yet loaded or a repoll is
            // forced. Without a document path nothing is parsed and the existing m_snapshots are
            // used.
            if( (m_shadow.Loaded == false) || (true == forceRepoll) )
            {
               if (m_shadow.m_documentPath != null)
               {
                  EqlUtil.DebugMessage("CreateChildren > Parsing backup document" + (forceRepoll ? " forcerepoll" : ""));
                  string strXmlDoc = EqlUtil.ReadDocument(m_shadow.m_documentPath);
                  m_shadow.ParseBackupDocument(strXmlDoc);
               }
            }

            // Old children are removed before re-adding so that a refresh does not duplicate them.
            // If reading or parsing throws, this line is never reached and the old children stay.
            RemoveChildren();

            foreach (SolbemexSnapshot snapshot in m_shadow.m_snapshots)
            {
               // Each child is added inside its own try, so one failing snapshot node is logged
               // and the rest are still added.
               try
               {
                  AddChildNode(new SolbemexSnapshotNode(snapshot, NodeID));
               }
               catch (Exception ex)
               {
                  EqlUtil.DebugMessage("EqlShadowNode.CreateChildren > Exception caught. " + ex);
               }
            }
         }
         catch (Exception ex)
         {
            // Failures here are only logged and no message is shown to the user.
            EqlUtil.DebugMessage("EqlShadowNode.CreateChildren > Exception caught. " + ex);
         }
         finally
         {
            Cursor.Current = Cursors.Default;
         }
      }


      #region MENU_HANDLER

      /// <summary>
      /// Handles both DeleteShadow and DemoteReplica tags. It confirms with the user, then deletes
      /// the set and removes this node.
      /// </summary>
      protected void DeleteMenuHandler()
      {
         string msgStr, titleStr;
         // The replica wording is unmount, the other wording is delete. Both messages embed the
         // shadow timestamp.
         if (m_shadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
         {
            msgStr = Properties.Resources.MSG_UNMOUNT_REPLICA + m_shadow.m_timestamp.ToString() + Properties.Resources.MSG_UNMOUNT_REPLICA_END;
            titleStr = Properties.Resources.TITLE_UNMOUNT_REPLICA;
         }
         else
         {
            msgStr = Properties.Resources.MSG_DEL_COPY_SET + m_shadow.m_timestamp.ToString() + "?";
            titleStr = Properties.Resources.ACT_DEL_COPY_SET;
         }

         // Any answer other than Yes returns before anything changes, and the finally block below
         // is never entered.
         if (DialogResult.Yes != ShowMessage(msgStr, titleStr, System.Windows.Forms.MessageBoxButtons.YesNo))
         {
            return;
         }

         Cursor.Current = Cursors.WaitCursor;
         try
         {
            // DeleteShadow returning false leads to an offer to delete only the backup document.
            // The node is removed only if that file exists and is deleted.
            if (m_shadow.DeleteShadow() == true)
            {
               RemoveNode(this);
            }
            else
            {
               // If the Document is missing just remove the Doc
               DialogResult Result = ShowMessage(Properties.Resources.MSG_DEL_UNKNOWN_COPY, Properties.Resources.TITLE_DEL_UNKNOWN_COPY, System.Windows.Forms.MessageBoxButtons.YesNo);
               if (Result == DialogResult.Yes)
               {
                  if (File.Exists(m_shadow.m_documentPath)) 
                  {
                     File.Delete(m_shadow.m_documentPath);
                     RemoveNode(this);
                  }
               }
            }

            EqlRequestor.ShadowsStale = true;
         }
         catch (Exception ex)
         {
            // The error text follows the same replica/non-replica split as the confirmation
            // message.
            if (m_shadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
            {
               ShowErrorMsg(Properties.Resources.MSG_ERR_UNMOUNT_REPLICA, ex);
            }
            else
            {
               ShowErrorMsg(Properties.Resources.MSG_ERR_DEL_COPY_SET, ex);
            }
         }
         finally
         {
            // This runs after success, failure or an exception, so the tree is validated after
            // every attempt that got past the confirmation.
            Cursor.Current = Cursors.Default;
            EqlRequestor.ShadowsStale = true;
            ((SolbemexSnapIn)SnapIn).ValidateTree();
         }
      } // DeleteMenuHandler

      /// <summary>
      /// After confirmation, BreakShadow(true) is called and this node is removed. If BreakShadow
      /// throws, the node stays and an error is shown.
      /// </summary>
      protected void BreakMenuHandler()
      {
         if (DialogResult.Yes !=
            ShowMessage(Properties.Resources.MSG_BREAK_COPY_SET + m_shadow.m_timestamp.ToString() + "?",
            Properties.Resources.TITLE_BREAK_COPY_SET, System.Windows.Forms.MessageBoxButtons.YesNo))
         {
            return;
         }

         Cursor.Current = Cursors.WaitCursor;

         try
         {
            // The node is removed only if BreakShadow returns without throwing.
            m_shadow.BreakShadow(true);
            RemoveNode(this);
         }
         catch (Exception ex)
         {
            ShowErrorMsg(Properties.Resources.MSG_ERR_BREAK_COPY_SET, ex);
         }
         finally
         {
            Cursor.Current = Cursors.Default;
            EqlRequestor.ShadowsStale = true;
            ((SolbemexSnapIn)SnapIn).ValidateTree();
         }
      }


      /// <summary>
      /// Runs a wizard made of a warning page plus one mount page per snapshot. It imports the set
      /// once, then mounts each volume the user did not skip, optionally making it writable, and
      /// finally marks the caches stale.
      /// </summary>
      protected void ImportAndMountMenuHandler()
      {
         try
         {
            // Keys are drive roots such as "E:\", and the table is passed to the wizard as the
            // choice of free letters.
            Hashtable freeDrvLetterTbl = new Hashtable();
            //
            // Determine available drive letters
            //
            String[] logicalDrives = Directory.GetLogicalDrives();
            // Letters C through Z are checked, so A and B are never offered. For example, if
            // GetLogicalDrives returns only "C:\" and "D:\", the table holds "E:\" through "Z:\".
            for (char drvletter = 'C'; drvletter <= 'Z'; drvletter++)
            {
               String drvletterwSlash = drvletter + ":\\";

               if (Array.IndexOf(logicalDrives, drvletterwSlash) < 0)
               {
                  freeDrvLetterTbl.Add(drvletterwSlash, true);
               }
            }
            // For a replica, this flag changes the page text and selects the promote wording and
            // the replica error message.
            bool bArbCopySet = m_shadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA;

            {
               // The warning page takes index 0 and each snapshot page the next one. Two snapshots
               // therefore give pages 0, 1 and 2.
               int iPageIdx = 0;

               EqlWizardBaseEx ctlWizBase = new EqlWizardBaseEx(
                     Properties.Resources.TITLE_APPLICATION,
                     freeDrvLetterTbl,
                     (SolbemexSnapIn)SnapIn);

               SolbemexImportWarningPage ctlWarnPage = new SolbemexImportWarningPage(bArbCopySet);
               // The mount pages are kept in the same order as m_shadow.m_snapshots. The mount
               // loop below pairs them with snapshots by position.
               ArrayList alImpMountVols = new ArrayList();

               ctlWizBase.AddWizardPage(ctlWarnPage, (EqlWizardBaseEx.PageIndex)iPageIdx++);

               foreach (SolbemexSnapshot snap in m_shadow.m_snapshots)
               {
                  string VSSVolLabel = snap.ExposedName;

                  // initialize the volume label for this snapshot
                  if (VSSVolLabel == null || VSSVolLabel.Length <= 0)
                  {
                     bool bFoundMatch = false;

                     foreach (EqlVolMapping volMap in m_shadow.m_volMappings)
                     {
                        if (volMap.m_vssVolLable.Equals(snap.m_properties.m_pwszOriginalVolumeName))
                        {
                           VSSVolLabel = volMap.m_volLable;
                           bFoundMatch = true;
                           break;
                        }
                     }
                     if (!bFoundMatch)
                     {
                        VSSVolLabel = "";
                     }
                  }
                  
                  // Each page gets its own index and the total snapshot count.
                  SolbemexImportMountPage ctlImpNMntPage = new SolbemexImportMountPage(VSSVolLabel, iPageIdx, m_shadow.m_snapshots.Count, bArbCopySet);

                  alImpMountVols.Add(ctlImpNMntPage);

                  ctlWizBase.AddWizardPage(ctlImpNMntPage, (EqlWizardBaseEx.PageIndex)iPageIdx++);
               }

               // Pages are initialised only after all of them have been added.
               ctlWizBase.InitPages();
               SnapIn.Console.ShowDialog(ctlWizBase);

               // A cancelled wizard returns before any import takes place.
               if (ctlWizBase.CachedDialogResult != DialogResult.OK)
               {
                  return;
               }

               {
                  bool bMountAtLeastOne = false;
                  // If every volume is skipped, a message is shown and the method returns before
                  // the set is imported.
                  foreach (SolbemexImportMountPage impMntPage in alImpMountVols)
                  {
                     if (!impMntPage.m_bSkipThisVol)
                     {
                        bMountAtLeastOne = true;
                        break;
                     }
                  }
                  if(!bMountAtLeastOne)
                  {
                     ShowMessage(Properties.Resources.MSG_NO_VOL_TO_MOUNT,
                                  Properties.Resources.TITLE_APPLICATION,
                                  System.Windows.Forms.MessageBoxButtons.OK);
                     return;
                  }

                  Cursor.Current = Cursors.WaitCursor;

                  {
                     SolbemexWaitDialog busyDlg = new SolbemexWaitDialog(Properties.Resources.TITLE_APPLICATION);
                     try
                     {
                        EqlUtil.DebugMessage("ImportAndMountMenuHandler > Importing smart copy set.");

                        if (bArbCopySet)
                        {
                           busyDlg.Operation = Properties.Resources.MSG_PROMOTE_REPLICA + m_shadow.Label + Properties.Resources.MSG_PROGRS_DOTS_END;
                        }
                        else
                        {
                           busyDlg.Operation = Properties.Resources.MSG_IMPORTING_COPY_SET + m_shadow.Label + Properties.Resources.MSG_PROGRS_DOTS_END;
                        }

                        // The whole set is imported once, before any volume is mounted. A failure
                        // here goes to the catch below, which shows the import or replica error.
                        m_shadow.ImportShadow(false);

                        int iIdx = 0;
                        foreach (SolbemexSnapshot snap in m_shadow.m_snapshots)
                        {
                           // iIdx walks alImpMountVols in step with the snapshots, so the nth
                           // snapshot uses the nth mount page.
                           SolbemexImportMountPage ctlImpNMntPage = (SolbemexImportMountPage)alImpMountVols[iIdx++];

                           // The progress text is set before the skip check, so even a skipped
                           // volume shows briefly.
                           busyDlg.Operation = Properties.Resources.MSG_MOUNTING_SNAP_AS + ctlImpNMntPage.m_volLabel;

                           if (ctlImpNMntPage.m_bSkipThisVol)
                           {
                              EqlUtil.DebugMessage("ImportAndMountMenuHandler > Skipped " + ctlImpNMntPage.m_volLabel);
                              continue;
                           }

                           EqlUtil.DebugMessage("ImportAndMountMenuHandler > Mounting " + ctlImpNMntPage.m_volLabel);

                           try
                           {
                              // The volume is mounted at the page's label first. It is made
                              // writable only afterwards, and only if the user asked for that.
                              EqlRequestor.MountSnapshot(snap.m_properties.m_SnapshotId, ctlImpNMntPage.m_volLabel, false);

                              if (ctlImpNMntPage.m_bMakeReadWrite)
                              {
                                 EqlUtil.DebugMessage("ImportAndMountMenuHandler > Making writable - " + ctlImpNMntPage.m_volLabel);
                                 busyDlg.Operation = ctlImpNMntPage.m_volLabel + Properties.Resources.MSG_MAKING_WRITABLE;

                                 System.Guid volumeGUID = EqlVdsService.GetVdsDriveGuid(ctlImpNMntPage.m_volLabel);

                                 // Guid.Empty means no VDS volume was found for the label. The
                                 // dialog closes, an error is shown and the loop stops, while
                                 // volumes mounted earlier stay mounted.
                                 if (volumeGUID != System.Guid.Empty)
                                 {
                                    EqlVdsService.MakeVolumeWritable(volumeGUID, true);
                                 }
                                 else
                                 {
                                    busyDlg.Close();
                                    EqlUtil.DebugMessage("ImportAndMountMenuHandler > VDS ID not found for " + ctlImpNMntPage.m_volLabel);
                                    ShowErrorMsg(Properties.Resources.MSG_ERR_GET_VOL_VDS_ID + ctlImpNMntPage.m_volLabel);
                                    break;
                                 }
                              }
                           }
                           catch (Exception ex)
                           {
                              // A mount failure is handled here and stops the remaining volumes.
                              // It does not reach the outer catch, so its error text differs from
                              // the import error.
                              busyDlg.Close();
                              EqlUtil.DebugMessage("ImportAndMountMenuHandler > Exception Caught. " + ex);
                              ShowErrorMsg(Properties.Resources.MSG_ERR_MOUNT_COPY + ex);
                              break;
                           }
                        }
                        // Reached after the loop ends normally or through a break.
                        busyDlg.Close();
                     }
                     catch (Exception ex)
                     {
                        EqlUtil.DebugMessage("ImportAndMountMenuHandler > Exception Caught " + ex);
                        busyDlg.Close();
                        if (bArbCopySet)
                        {
                           ShowErrorMsg(Properties.Resources.MSG_ERR_MOUNT_REPLICA, ex);
                        }
                        else
                        {
                           ShowErrorMsg(Properties.Resources.MSG_ERR_IMPORT_COPY_SET, ex);
                        }
                     }
                     finally
                     {
                        // The icon is refreshed from the shadow, and every cache is marked stale
                        // so ValidateTree rebuilds the tree. This happens after success and after
                        // failure.
                        ImageIndex = SelectedImageIndex = m_shadow.ImageIndex;
                        SolbemexWMI.s_deviceInfoStale = true;   // must be last so things are built in proper order.
                        EqlRequestor.VolumesStale = true;
                        EqlRequestor.ShadowsStale = true;
                        EqlRequestor.WritersStale = true;
                        ((SolbemexSnapIn)SnapIn).ValidateTree();
                        Cursor.Current = Cursors.Default;
                     }
                  } // Wait dlg
               }
            }
         }
         catch (Exception ex)
         {
            // Exceptions from building or showing the wizard are only logged and no message is
            // shown.
            EqlUtil.DebugMessage("ImportAndMount > Exception caught. " + ex);
         }
      } // ImportAndMountMenuHandler


      /// <summary>
      /// RestoreFromShadow receives this node and reports whether the caches must be rebuilt. Only
      /// a true result triggers the stale flags and ValidateTree, and an exception leaves the flag
      /// false.
      /// </summary>
      protected void RestoreMenuHandler()
      {
         Cursor.Current = Cursors.WaitCursor;
         bool bIncrementSnapSetID = false;

         try
         {
            bIncrementSnapSetID = m_shadow.RestoreFromShadow(this);
         }
         catch (Exception ex)
         {
            ShowErrorMsg(Properties.Resources.MSG_ERR_RESTORE_DB_COPY, ex);
         }
         finally
         {
            if (bIncrementSnapSetID)
            {
               EqlUtil.DebugMessage("EqlShadowNode.RestoreMenuHandler > setting device info stale.");
               SolbemexWMI.s_deviceInfoStale = true;   // must be last so things are built in proper order.
               EqlRequestor.VolumesStale = true;
               EqlRequestor.ShadowsStale = true;
               EqlRequestor.WritersStale = true;
               ((SolbemexSnapIn)SnapIn).ValidateTree();
            }

            Cursor.Current = Cursors.Default;
         }
      }

      /// <summary>
      /// This works like RestoreMenuHandler for the single component named in the action tag.
      /// </summary>
      protected void RestoreComponentMenuHandler(string componentName)
      {
         Cursor.Current = Cursors.WaitCursor;
         bool bIncrementSnapSetID = false;

         try
         {
            // componentName is the rest of the tag after the first space, as split in OnAction.
            bIncrementSnapSetID = m_shadow.RestoreComponent(this, componentName);
         }
         catch (Exception ex)
         {
            EqlUtil.DebugMessage("EqlShadowNode.RestoreComponentMenuHandler > Exception caught. " + ex);
            ShowErrorMsg(Properties.Resources.MSG_ERR_RESTORE_DB_COPY, ex);
         }
         finally
         {
            if (bIncrementSnapSetID)
            {
               EqlUtil.DebugMessage("EqlShadowNode.RestoreComponentMenuHandler > setting device info stale.");
               SolbemexWMI.s_deviceInfoStale = true;   // must be last so things are built in proper order.
               EqlRequestor.VolumesStale = true;
               EqlRequestor.ShadowsStale = true;
               EqlRequestor.WritersStale = true;
               ((SolbemexSnapIn)SnapIn).ValidateTree();
            }

            Cursor.Current = Cursors.Default;
         }
      }

      /// <summary>
      /// Attaches the backup's databases under new names. It checks the SQL service, component and
      /// device counts, and the wizard's volume mappings first. Then it imports the set, clones or
      /// mounts each snapshot as a writable volume, and runs each page's T-SQL through a
      /// command-line tool.
      /// </summary>
      protected void RestoreAsNewDBMenuHandler()
      {
         SQLInfo sqlSvr = new SQLInfo();

         bool bPostSnapSetImport = false;

         // Only the service matching the shadow's SQL version must be running. A shadow that is
         // neither version skips this check.
         if (m_shadow.IsSQL2005Shadow())
         {    
            if (false == sqlSvr.IsSQL2005Running())
            {
               ShowMessage(Properties.Resources.MSG_SQL_2005_START_SERVICE,
                           Properties.Resources.TITLE_SQL_SERVER_NOT_RUNNING);
               return;
            }
         }
         else if (m_shadow.IsSQL2000Shadow())
         {
            if (false == sqlSvr.IsSQL2000Running())
            {
               ShowMessage(Properties.Resources.MSG_START_SQL_SERVICE,
                           Properties.Resources.TITLE_SQL_SERVER_NOT_RUNNING);
               return;
            }
         }
         
         {
            // Three checks come before the wizard: at least one component, at least one device,
            // and exactly one device per snapshot. For example, 2 snapshots and 3 devices produce
            // the inconsistency message with both counts.
            if (m_shadow.m_writerComponents.Count <= 0)
            {
               string strMsg = Properties.Resources.MSG_ERR_NO_COMP_IN_BCKP;

               ShowMessage(strMsg);
               EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > " + strMsg);
               return;
            }

            if (m_shadow.m_devices.GetDeviceIDCnt() <= 0)
            {
               string strMsg = Properties.Resources.MSG_ERR_NO_DEV_IN_BCKP;

               ShowMessage(strMsg);
               EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > " + strMsg);
               return;
            }

            // The replica path below fetches a device ID with GetSnapID at each snapshot's
            // position, which is why the counts must be equal.
            if (m_shadow.m_snapshots.Count != m_shadow.m_devices.GetDeviceIDCnt())
            {
               string strMsg = Properties.Resources.MSG_ERR_INCONS_SNAP
                           + m_shadow.m_snapshots.Count
                           + Properties.Resources.MSG_ERR_INCONS_DEV
                           + m_shadow.m_devices.GetDeviceIDCnt();

               ShowMessage(strMsg);
               EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > " + strMsg);
               return;
            }

            {
               object imgBitmapObj = EqlUtil.FindImage(Properties.InternalResources.LINK_BACKUP_48LOGO);
               
               {
                  SolbemexBackupWizard ctlWizard = new SolbemexBackupWizard(
                     Properties.Resources.ACT_RESTORE_NEW_DB,
                     imgBitmapObj);
                  SolbemexRestoreWarningPage ctlWarningPage = new SolbemexRestoreWarningPage();
                  // The mapping page edits m_shadow.m_volMappings through the ref parameter. Every
                  // new-database page receives this same mapping page.
                  EqlRestoreVolMappingPage ctlRstrVolMapPage = new EqlRestoreVolMappingPage(ref m_shadow.m_volMappings);
                  ctlRstrVolMapPage.m_parentNode = this;

                  ctlWizard.AddWizardPage(ctlWarningPage);
                  ctlWizard.AddWizardPage(ctlRstrVolMapPage);
                  ArrayList alRstNewDBPages = new ArrayList();

                  // There is one new-database page per writer component. The list keeps them in
                  // order so their T-SQL and instance can be read after the wizard closes.
                  foreach(WMComponent comp in m_shadow.m_writerComponents)
                  {
                     EqlRestoreNewDBPage ctlRstNewDBPage = new EqlRestoreNewDBPage(comp, sqlSvr, ref ctlRstrVolMapPage);
                     ctlRstNewDBPage.m_parentNode = this;

                     alRstNewDBPages.Add(ctlRstNewDBPage);

                     ctlWizard.AddWizardPage(ctlRstNewDBPage);
                  }
                  ctlWizard.InitPages();
                  ctlWizard.ShowDialog();

                  // A cancelled wizard returns before any import or volume change.
                  if (ctlWizard.CachedDialogResult != DialogResult.OK)
                  {
                     EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > User cancelled.");
                     return;
                  }

                  // Each mapping is logged as original, new, VSS and PSA label for diagnosis.
                  foreach (EqlVolMapping volMap in m_shadow.m_volMappings)
                  {
                     EqlUtil.DebugMessage(volMap.m_volLable 
                        + " <==> " + volMap.m_newVolLable
                        + " <==> " + volMap.m_vssVolLable
                        + " <==> " + volMap.m_psaVolName);
                  }
                  
                  {
                     // Every snapshot needs a mapping whose VSS label equals its original volume
                     // name and whose new label is not blank. A blank new label breaks out without
                     // setting the match, so it fails the same way as a missing mapping.
                     foreach (SolbemexSnapshot snap in m_shadow.m_snapshots)
                     {
                        bool bFoundMatch = false;

                        foreach (EqlVolMapping volMap in m_shadow.m_volMappings)
                        {
                           if (volMap.m_vssVolLable.Equals(snap.m_properties.m_pwszOriginalVolumeName))
                           {
                              if (volMap.m_newVolLable.Trim().Length <= 0)
                              {
                                 break;
                              }
                              bFoundMatch = true;
                              break;
                           }
                        }

                        if (!bFoundMatch)
                        {
                           ShowMessage(Properties.Resources.MSG_VSS_VOL_LABEL_NOT_FOUND);
                           EqlUtil.DebugMessage(Properties.Resources.MSG_VSS_VOL_LABEL_NOT_FOUND + "\nCorresponding volume label not found for " + snap.m_properties.m_pwszOriginalVolumeName);
                           return;
                        }
                     }

                     // Clone the vol mappings
                     ArrayList aCloneVolMap = new ArrayList();
                     foreach (EqlVolMapping volMap in m_shadow.m_volMappings)
                     {
                        EqlVolMapping vm = new EqlVolMapping(volMap);
                        aCloneVolMap.Add(vm);
                     }

                     SolbemexWaitDialog busyDlg = new SolbemexWaitDialog(Properties.Resources.MSG_RESTORE_NEW_DB_IMP);
                     System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                     try
                     {
                        EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Importing the shadow copy / Promoting the replica set.");

                        // The set is imported before any clone or mount. An exception from here on
                        // reaches the outer catch.
                        m_shadow.ImportShadow(false);

                        // A replica is broken first and then each snapshot is cloned from its
                        // device ID. A non-replica set is mounted first and broken afterwards.
                        if (m_shadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                        {
                           EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > breaking the shadow copy set before cloning.");
                           busyDlg.Operation = Properties.Resources.MSG_PREP_REPLICA;
                           m_shadow.BreakShadow(false);
                           // From here on, any failure adds the retry hint to the error message in
                           // the catch below.
                           bPostSnapSetImport = true;

                           int iIdx = 0;
                           foreach (SolbemexSnapshot snap in m_shadow.m_snapshots)
                           {
                              EqlUtil.DebugMessage("volMap count = " + aCloneVolMap.Count + "  Looking for matching volume of " + snap.m_properties.m_pwszOriginalVolumeName);

                              // This stays "" only if no mapping matches, which the check before
                              // the wizard rules out.
                              string strCloneVolume = "";
                              foreach (EqlVolMapping volMap in aCloneVolMap)
                              {
                                 if (volMap.m_vssVolLable.Equals(snap.m_properties.m_pwszOriginalVolumeName))
                                 {
                                    strCloneVolume = volMap.m_newVolLable;
                                    break;
                                 }
                              }

                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Cloning & mounting the replica as " + strCloneVolume);

                              // The progress text counts from 1. The second of three replicas, for
                              // example, shows position 2 and total 3.
                              busyDlg.Operation = Properties.Resources.MSG_CLONE_MOUNT_REPLICA
                             + (iIdx + 1) + Properties.Resources.MSG_CLONE_MOUNT_REPLICA_MID + m_shadow.m_snapshots.Count + Properties.Resources.MSG_CLONE_MOUNT_REPLICA_END + strCloneVolume;

                              // The device ID is taken at the snapshot's own index, relying on the
                              // equal counts checked earlier.
                              byte[] drivIDBytes = m_shadow.m_devices.GetSnapID(iIdx);

                              string LegacyName = EqlRequestor.s_vssBackup.CloneSnapshot(drivIDBytes, Convert.ToUInt32(drivIDBytes.Length),
                                 null, // auto location
                                 strCloneVolume,
                                 0
                                 );

                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > LegacyName returned = " + LegacyName);
                              SolbemexWMI.s_deviceInfoStale = true;   // must be last so things are built in proper order.
                              EqlUtil.DebugMessage("RestoreAsNewDB > Settign device info stale");

                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > demoting the replica");
                              // The return code of CleanupReplica is only logged. Processing
                              // continues with making the clone writable whatever the value.
                              int iCleanupReplicaRet = EqlRequestor.s_vssBackup.CleanupReplica(drivIDBytes, Convert.ToUInt32(drivIDBytes.Length));
                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > CleanupReplica returned " + iCleanupReplicaRet);
                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Making " + strCloneVolume + " read-write");
                              busyDlg.Operation = Properties.Resources.MSG_READ_WRITE + strCloneVolume + Properties.Resources.MSG_READ_WRITE_END;
                              System.Guid guidVol = EqlVdsService.GetVdsDriveGuid(strCloneVolume);
                              EqlVdsService.MakeVolumeWritable(guidVol, true);
                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > " + strCloneVolume + " is now read-write");
                              iIdx++;
                           }
                        }
                        else
                        {
                           // Each snapshot is mounted directly at its new label and made writable.
                           // Breaking the set follows once every snapshot has been mounted.
                           foreach (SolbemexSnapshot snap in m_shadow.m_snapshots)
                           {
                              EqlUtil.DebugMessage("volMap count = " + aCloneVolMap.Count + "  Looking for matching volume of " + snap.m_properties.m_pwszOriginalVolumeName);

                              string strCloneVolume = "";
                              foreach (EqlVolMapping volMap in aCloneVolMap)
                              {
                                 if (volMap.m_vssVolLable.Equals(snap.m_properties.m_pwszOriginalVolumeName))
                                 {
                                    strCloneVolume = volMap.m_newVolLable;
                                    break;
                                 }
                              }

                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Mounting " + strCloneVolume);
                              busyDlg.Operation = Properties.Resources.MSG_MOUNT_NEW_VOL + strCloneVolume;

                              EqlRequestor.MountSnapshot(snap.m_properties.m_SnapshotId, strCloneVolume, false);
                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Making " + strCloneVolume + " read-write");
                              busyDlg.Operation = "Making " + strCloneVolume + " read-write";
                              System.Guid volumeGUID = EqlVdsService.GetVdsDriveGuid(strCloneVolume);
                              EqlVdsService.MakeVolumeWritable(volumeGUID, true);
                           }
                           EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Breaking shadow copy");
                           busyDlg.Operation = Properties.Resources.MSG_BREAKING_COPY;
                           m_shadow.BreakShadow(false);
                           bPostSnapSetImport = true;
                        }

                        // Each page's T-SQL is written to a temporary file in the backup document
                        // folder. It is then run with sqlcmd or osql, and the output log decides
                        // success.
                        foreach (EqlRestoreNewDBPage ctlPage in alRstNewDBPages)
                        {
                           // The name is a random file name plus "_temp.sql" in the backup
                           // document folder. The log file is the same path with ".log" appended.
                           string tempScriptFile = EqlSettings.s_backupDocumentFolder + @"\" + Path.GetRandomFileName() + "_temp.sql";
                           string outFile = tempScriptFile + ".log";

                           // Encoding.Unicode writes UTF-16 little-endian with a byte order mark.
                           StreamWriter sw = new StreamWriter(tempScriptFile, false, Encoding.Unicode);
                           sw.Write(ctlPage.m_tSQL);
                           sw.Close();

                           EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Attaching new database " + ctlPage.m_dbInstance);
                           EqlUtil.DebugMessage(ctlPage.m_tSQL);

                           busyDlg.Operation = Properties.Resources.MSG_ATTACH_NEW_DB + ctlPage.m_dbInstance;

                           // Options: -E =trusted connection.
                           //          -S combination ServerName[\InstanceName]
                           //          -U Login Name
                           //          -P Password.
                           string strArgs;
                           string strCmd;
                           // sqlcmd is used when SQL 2005 is present and osql otherwise. osql gets
                           // -E. For the default instance -S is omitted, and for any other
                           // instance the name is passed to -S with double quotes removed.
                           if (sqlSvr.IsSQL2005Present())
                           {
                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > SQL 2005 present.");

                              strCmd = "sqlcmd";
                              if (ctlPage.m_dbInstance.Equals(Properties.InternalResources.SQL_DEFAULT_DB_INSTANCE))
                              {
                                 strArgs = "-i \"" + tempScriptFile + "\" -o \"" + outFile + "\"";
                              }
                              else
                              {
                                 strArgs = "-S \"" + ctlPage.m_dbInstance.Replace("\"", "") + "\" -i \"" + tempScriptFile + "\" -o \"" + outFile + "\"";
                              }
                           }
                           else
                           {
                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > SQL 2000 assumed.");

                              strCmd = "osql";
                              if (ctlPage.m_dbInstance.Equals(Properties.InternalResources.SQL_DEFAULT_DB_INSTANCE))
                              {
                                 strArgs = "-E -i \"" + tempScriptFile + "\" -o \"" + outFile + "\"";
                              }
                              else
                              {
                                 strArgs = "-E -S \"" + ctlPage.m_dbInstance.Replace("\"", "") + "\" -i \"" + tempScriptFile + "\" -o \"" + outFile + "\"";
                              }
                           }
                           
                           try
                           {
                              EqlUtil.DebugMessage(strCmd + " " + strArgs);

                              ProcessStartInfo startInfo = new ProcessStartInfo(strCmd, strArgs);
                              startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                              Process p = Process.Start(startInfo);
                              // The call blocks until the tool exits, so the output file is
                              // complete before it is read.
                              p.WaitForExit();
                              p.Close();

                              // Read the output file to determine if success or failure.
                              string strResult;
                              // The output is read before both temporary files are deleted.
                              using (StreamReader sr = new StreamReader(outFile))
                              {
                                 strResult = sr.ReadToEnd();
                              }
                              File.Delete(tempScriptFile);
                              File.Delete(outFile);

                              EqlUtil.DebugMessage("Attach result = " + strResult);

                              // Any occurrence of "Msg" or "Error" in the output counts as
                              // failure. The user is shown the output, the remaining pages are not
                              // processed, and the finally block still runs.
                              if (strResult.Contains("Msg") || strResult.Contains("Error"))
                              {
                                 EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Database Error - " + strResult);
                                 
                                 busyDlg.Operation = Properties.Resources.MSG_ERR_ATTACH_DB_RETRY + strResult;
                                 busyDlg.WaitForUser();

                                 return;
                              }
                              else
                              {
                                 EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Database successfully created. " + strResult);
                                 busyDlg.Operation = Properties.Resources.MSG_ATTACH_DB_SUCC;
                              }
                           }
                           catch (Exception ex)
                           {
                              // A tool that cannot be started is handled like a failed attach: the
                              // pages after this one are not processed.
                              EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Exception caught when trying to launch '" + strCmd + " " + strArgs + "' " + ex);
                              busyDlg.Operation = Properties.Resources.MSG_ERR_ATTACH_DB_RETRY + ex.ToString();
                              busyDlg.WaitForUser();
                              return;
                           }
                        }
                        // Reached only after every page's script succeeded, leaving the success
                        // message up until the user dismisses it.
                        busyDlg.WaitForUser();
                     }
                     catch (Exception ex)
                     {
                        busyDlg.Close();
                        EqlUtil.DebugMessage("RestoreAsNewDBMenuHandler > Exception Caught. " + ex);

                        string strMessage = Properties.Resources.MSG_ERR_RESTORE_DB;
                        // Before the set was broken, only the restore error is shown. After it,
                        // the retry hint is appended as well.
                        if (bPostSnapSetImport)
                        {
                           strMessage += " " + Properties.Resources.MSG_ERR_ATTACH_DB_RETRY;
                        }

                        ShowErrorMsg(strMessage, ex);
                     }
                     finally
                     {
                        EqlUtil.DebugMessage("RestoreAsNewDB 2 > Settign device info stale");
                        // This runs on success, cancellation after the import, and failure alike,
                        // so the tree is rebuilt after any volume change.
                        SolbemexWMI.s_deviceInfoStale = true;   // must be last so things are built in proper order.
                        EqlRequestor.VolumesStale = true;
                        EqlRequestor.ShadowsStale = true;
                        EqlRequestor.WritersStale = true;
                        ((SolbemexSnapIn)SnapIn).ValidateTree();
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                     }
                  } 
               }

            }
         }
      }


      /// <summary>
      /// Reads the backup document from m_shadow.m_documentPath and shows it as XML in a dialog
      /// whose title ends with the shadow label.
      /// </summary>
      protected void ViewDocumentMenuHandler()
      {
         EqlViewDocumentDialog viewDocDlg = new EqlViewDocumentDialog((SolbemexSnapIn)SnapIn);
         viewDocDlg.Text = Properties.Resources.LBL_VIEW_BCKP_DOC + m_shadow.Label;

         try
         {
            // A missing or unreadable document leads to the read error message instead of the
            // dialog contents.
            string strDoc = EqlUtil.ReadDocument(m_shadow.m_documentPath);
            viewDocDlg.ShowXmlDocument(strDoc);
         }
         catch (Exception ex)
         {
            ShowErrorMsg(Properties.Resources.MSG_ERR_READ_BCKP_DOC, ex);
         }
      }


      #endregion MENU_HANDLER
   }
}
