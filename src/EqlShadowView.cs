using System;
using Microsoft.ManagementConsole;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// Shows one copy set (<see cref="EqlShadowNode"/>): when, how and by whom it was made, its
    /// components and its status on the array. The single snapshots have their own view.
    /// </summary>
    public class EqlShadowView : SolbemexFormView
    {
        public EqlShadowView()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            Refresh();
        }

        public override void Refresh()
        {
            try
            {
                base.Refresh();

                EqlShadowNode node = (EqlShadowNode)ScopeNode;
                if (node == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }
                SolbemexShadow shadow = node.m_shadow;

                // The source is shown by its label when it still exists, else by its id.
                EqlObject source = EqlRequestor.FindObject(shadow.m_objectId);
                AddProperty(Properties.Resources.LBL_VIEW_ORIG_OBJ, (source != null) ? source.Label : shadow.m_objectId);
                AddProperty(Properties.Resources.LBL_VIEW_COPY_SET_CREATED, shadow.m_timestamp);
                AddProperty(Properties.Resources.LBL_VIEW_STATUS, StatusText(shadow));
                AddProperty(Properties.Resources.LBL_VIEW_COPY_TYPE, EqlRequestor.DumpShadowType(shadow.m_shadowType));
                AddProperty(Properties.Resources.LBL_VIEW_COPY_MECH, EqlRequestor.DumpSnapshotType(shadow.m_snapshotType));
                AddProperty(Properties.Resources.LBL_VIEW_BACKUP_TYPE, EQL_VSS_BACKUP_TYPE_INFO.GetVSSBackupTypeName(shadow.m_backupType));
                AddProperty(Properties.Resources.LBL_VIEW_APP_CONSISTENT, shadow.m_consistent);
                AddProperty(Properties.Resources.LBL_VIEW_BOOT, shadow.m_bootableSystemState);
                AddProperty(Properties.Resources.LBL_VIEW_SELECT_COMP, shadow.m_selectComponents);
                AddProperty(Properties.Resources.LBL_VIEW_PART_FILE_SUPP, shadow.m_partialFileSupport);
                AddProperty(Properties.Resources.LBL_VIEW_ORIG_SYS, shadow.m_originatingMachine);

                // Who made it, for which schedule and with which comment, as the document info
                // recorded it. A copy made by hand has no schedule, which shows as an empty name.
                AddProperty(Properties.Resources.LBL_VIEW_CREATED_BY, shadow.m_docInfo.m_domain + "\\" + shadow.m_docInfo.m_user);
                AddProperty(Properties.Resources.LBL_VIEW_SCHED_NAME, ((SolbemexSnapIn)SnapIn).GetScheduleNameFromScheduleID(shadow.m_docInfo.m_scheduleID));
                AddProperty(Properties.Resources.LBL_VIEW_USER_TAG, shadow.m_docInfo.m_userData);
                AddProperty(Properties.Resources.LBL_VIEW_DOC, shadow.m_documentPath);

                // Components are numbered from 1; those no writer reports any more are warnings.
                int i = 1;
                foreach (EqlComponent comp in shadow.m_components)
                {
                    AddProperty(Properties.Resources.LBL_VIEW_COMP + i++, comp.Label);
                }
                foreach (string missing in shadow.m_missingComponents)
                {
                    AddWarning(Properties.Resources.LBL_VIEW_COMP + " " + missing + Properties.Resources.MSG_WARN_NOT_FND_ON_SYS);
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("EqlShadowView.Refresh > Exception caught. " + e);
            }
        }

        /// <summary>
        /// The group a verification filed the set under (damaged or unknown); otherwise what the
        /// array reports for its snapshots now.
        /// </summary>
        private string StatusText(SolbemexShadow shadow)
        {
            if (shadow.m_broken)
            {
                return Properties.Resources.NODE_BROKEN;
            }
            if (shadow.m_unknown)
            {
                return Properties.Resources.NODE_UNKNOWN;
            }

            EQL_SNAPSHOT_STATUS status = 0;
            if (shadow.IsInvalidSnapshot(ref status))
            {
                // The same split as the verification: no status is unknown, any other damaged.
                return (status == 0) ? Properties.Resources.NODE_UNKNOWN : Properties.Resources.NODE_BROKEN;
            }
            string text = EqlRequestor.GetSnapshotStatusText(status);
            return (text.Length > 0) ? text : Properties.Resources.PARAM_REPLICA_STATUS_VALID;
        }
    }
}
