/*
 * Reads a volume mapping from an XML string into label fields, and offers a copy constructor for
 * duplicating one. The parser walks every element and takes the text of volLabel, vssVolName and
 * psaVolName, ignoring any other element. m_newVolLable is left empty by parsing and is set only
 * by copying.
 */
using System;
using System.Xml;
using System.IO;

namespace ValvoRa
{
    /// <summary>
    /// This class is used to store Volume mapping information.
    /// It can parse VolMapping XML string into an object.
    /// </summary>
    public class EqlVolMapping
    {
        public string m_volLable = "";
        public string m_vssVolLable = "";
        public string m_newVolLable = "";
        public string m_psaVolName = "";

        public EqlVolMapping(string xmlData)
        {
            try
            {
                XmlTextReader reader = new XmlTextReader(new StringReader(xmlData));

                // With no resolver, external entities and DTD references are not fetched while
                // reading.
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // If an element name repeats, the later text overwrites the earlier one.
                        switch (reader.Name)
                        {
                            case "volLabel":
                                m_volLable = reader.ReadString();
                                break;

                            case "vssVolName":
                                m_vssVolLable = reader.ReadString();
                                break;

                            case "psaVolName":
                                m_psaVolName = reader.ReadString();
                                break;
                        }
                    }
                }

                reader.Close();
            }
            catch (System.Exception e)
            {
                // Malformed or null XML is logged, not thrown; fields read before the error keep
                // their values and the rest stay empty.
                EqlUtil.DebugMessage("EqlVolMapping > Exception caught. " + e);
            }
        }

        public EqlVolMapping(EqlVolMapping vm)
        {
            m_newVolLable = vm.m_newVolLable;
            m_volLable = vm.m_volLable;
            m_vssVolLable = vm.m_vssVolLable;
            m_psaVolName = vm.m_psaVolName;
        }
    }
}
