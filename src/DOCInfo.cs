using System;

namespace ValvoRa
{
    /// <summary>
    /// The document information the requestor puts in front of a backup document, in a comment:
    /// TAG_DOC_INFO_BEGIN, then user, host, domain, schedule id, user data, object id and document
    /// version, each between its TAG_..._BEGIN and TAG_..._END, then TAG_DOC_INFO_END.
    /// </summary>
    public class DOCInfo
    {
        /// <summary>Versions of the backup document layout.</summary>
        public enum DOCVersion
        {
            HIT_3_0 = 30
        }

        public string m_user = "";
        public string m_domain = "";
        public string m_scheduleID = "";
        public string m_userData = "";
        /// <summary>Null until a document names its object.</summary>
        public string m_objectID;
        /// <summary>0 for a document without document information.</summary>
        public int m_docVersion = 0;

        /// <summary>
        /// Reads the values from the comment text. A value whose tags are missing keeps its
        /// previous value. The text between the tags is taken as written, so a value may hold
        /// characters that are not valid XML.
        /// </summary>
        public void Initialize(string commentText)
        {
            try
            {
                commentText = Value(commentText, Properties.InternalResources.TAG_DOC_INFO_BEGIN, Properties.InternalResources.TAG_DOC_INFO_END, commentText);
                m_user = Value(commentText, Properties.InternalResources.TAG_USER_BEGIN, Properties.InternalResources.TAG_USER_END, m_user);
                m_domain = Value(commentText, Properties.InternalResources.TAG_DOMAIN_BEGIN, Properties.InternalResources.TAG_DOMAIN_END, m_domain);
                m_scheduleID = Value(commentText, Properties.InternalResources.TAG_SCHEDULE_ID_BEGIN, Properties.InternalResources.TAG_SCHEDULE_ID_END, m_scheduleID);
                m_userData = Value(commentText, Properties.InternalResources.TAG_USER_DATA_BEGIN, Properties.InternalResources.TAG_USER_DATA_END, m_userData);
                m_objectID = Value(commentText, Properties.InternalResources.TAG_OBJECT_ID_BEGIN, Properties.InternalResources.TAG_OBJECT_ID_END, m_objectID);

                string version = Value(commentText, Properties.InternalResources.TAG_DOC_VER_BEGIN, Properties.InternalResources.TAG_DOC_VER_END, null);
                int docVersion;
                if (version != null && Int32.TryParse(version.Trim(), out docVersion))
                {
                    m_docVersion = docVersion;
                }
            }
            catch (System.Exception e)
            {
                EqlUtil.DebugMessage("DOCInfo.Initialize > Exception caught. " + e);
            }
        }

        private static string Value(string text, string beginTag, string endTag, string defaultValue)
        {
            int begin = text.IndexOf(beginTag, StringComparison.Ordinal);
            if (begin < 0)
            {
                return defaultValue;
            }
            begin += beginTag.Length;
            int end = text.IndexOf(endTag, begin, StringComparison.Ordinal);
            if (end < 0)
            {
                return defaultValue;
            }
            return text.Substring(begin, end - begin);
        }
    }
}
