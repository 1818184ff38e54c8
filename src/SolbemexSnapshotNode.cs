namespace ValvoRa
{
    /// <summary>
    /// One snapshot (one volume) of a copy set, under its <see cref="EqlShadowNode"/>.
    /// </summary>
    public class SolbemexSnapshotNode : SolbemexScopeNode
    {
        public SolbemexSnapshot m_snapshot;

        public SolbemexSnapshotNode(SolbemexSnapshot snapshot, string parentNodeID)
        {
            // The DataObject setter fills m_snapshot, which the lines below read.
            DataObject = snapshot;
            // Named after the volume it copies, which is unique within one copy set.
            DisplayName = m_snapshot.OriginalVolume;
            NodeID = parentNodeID + "." + DisplayName;
            ImageIndex = SelectedImageIndex = m_snapshot.ImageIndex;

            AddView(Properties.Resources.LBL_VIEW_SNAP_NODE, typeof(SolbemexSnapshotView));
        }

        /// <summary>
        /// Keeps DataObject and m_snapshot as one value; anything other than a snapshot throws
        /// InvalidCastException.
        /// </summary>
        public override object DataObject
        {
            get { return m_snapshot; }
            set { m_snapshot = (SolbemexSnapshot)value; }
        }
    }
}
