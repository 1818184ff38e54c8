using System;
using ValvoRa.Properties;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// Identifies a component in another writer that this one depends on.
    /// </summary>
    public class EqlDependentComponent
    {
        /// <summary>
        /// We need the writer ID because the component name is not unique.
        /// Multiple writers could have the same component name, so we need the writer ID to 
        /// do a complete match.
        /// Writer ID cannot be NULL.
        /// We further differentiate by using the logical path if it exists.
        /// </summary>
        public string m_strCompName = "";
        public string m_strLogicalPath = "";
        public Guid m_writerGuid = Guid.Empty;
    }
}
