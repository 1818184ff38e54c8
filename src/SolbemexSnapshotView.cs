/*
 * Shows a property list for the snapshot attached to this view's scope node. OnInitialize fills
 * the list once by calling Refresh. Refresh adds label/value rows, an attribute-flag row, and,
 * when advanced user mode is on, identifier rows. Any exception is logged and swallowed, so the
 * rows added before it stay visible.
 */
using System;
using Microsoft.ManagementConsole;
using Interop.SolbemexVssApi;


namespace ValvoRa
{
    public class SolbemexSnapshotView : SolbemexFormView
    {
        public SolbemexSnapshotView()
        {

        }

        protected override void OnInitialize(AsyncStatus status)
        {
            // The base view is initialized first so that Refresh can add rows right away.
            base.OnInitialize(status);
            this.Refresh();
        }

        

        public override void Refresh()
        {
            try
            {
                // The base refresh runs before any rows are added here.
                base.Refresh();

                // A null scope node casts to null and shows an error row instead. A node of
                // another type throws InvalidCastException, which the catch below logs.
                SolbemexSnapshotNode sn = (SolbemexSnapshotNode)this.ScopeNode;
                if (sn == null)
                {   
                    base.AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                base.AddProperty(Properties.Resources.LBL_VIEW_COPY_CREATED, sn.m_snapshot.m_timestamp);
                base.AddProperty(Properties.Resources.LBL_VIEW_COPY_TYPE, EqlRequestor.DumpShadowType(sn.m_snapshot.m_shadowType));
                base.AddProperty(Properties.Resources.LBL_VIEW_APP_CONSISTENT, sn.m_snapshot.m_consistent ? "yes" : "no");
                base.AddProperty(Properties.Resources.LBL_VIEW_ORIG_VOL, sn.m_snapshot.OriginalVolume);
                base.AddProperty(Properties.Resources.LBL_VIEW_ORIG_SYS, sn.m_snapshot.m_properties.m_pwszOriginatingMachine);
                base.AddProperty(Properties.Resources.LBL_VIEW_SERVICE_SYS, sn.m_snapshot.m_properties.m_pwszServiceMachine);
                base.AddProperty(Properties.Resources.LBL_VIEW_DEV_OBJ, sn.m_snapshot.m_properties.m_pwszSnapshotDeviceObject);
                base.AddProperty(Properties.Resources.LBL_VIEW_EXPOSED_NAME, sn.m_snapshot.m_properties.m_pwszExposedName);
                base.AddProperty(Properties.Resources.LBL_VIEW_EXPOSED_PATH, sn.m_snapshot.m_properties.m_pwszExposedPath);

                // The raw attribute value is shown as flags named by the VSS attribute enum.
                base.AddFlags(typeof(_VSS_VOLUME_SNAPSHOT_ATTRIBUTES), (uint)sn.m_snapshot.m_properties.m_lSnapshotAttributes);

                // Snapshot-set, snapshot and provider identifiers appear only when the static
                // advanced-user setting is on.
                if (EqlSettings.s_advancedUserMode)
                {
                    base.AddProperty(Properties.Resources.LBL_VIEW_COPY_SET_ID, sn.m_snapshot.m_properties.m_SnapshotSetId);
                    base.AddProperty(Properties.Resources.LBL_VIEW_COPY_ID, sn.m_snapshot.m_properties.m_SnapshotId);
                    base.AddProperty(Properties.Resources.LBL_VIEW_COPY_PROV_ID, sn.m_snapshot.m_properties.m_ProviderId);
                }

                base.AddProperty(Properties.Resources.LBL_VIEW_MOUNTED_AS, sn.m_snapshot.ExposedName);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the view keeps the rows already
                // added.
                EqlUtil.DebugMessage("SolbemexSnapshotView.Refresh > Exception caught. " + e);
            }
        }
    }
}
