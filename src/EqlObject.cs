/*
 * Gives the scope-tree objects a shared base whose virtual properties return placeholder text
 * until a subclass overrides them. Label falls back to Name, so a subclass that overrides only
 * Name gets a matching label.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;
using Microsoft.ManagementConsole;
using Microsoft.Win32;
using Interop.SolbemexVssApi;



namespace ValvoRa
{
	/// <summary>
	/// Base class for volumes, resource and services.
	/// This class encapsulates all common functionality for all three objects.
	/// </summary>
	
    [Guid("1677d902-c61c-4fb3-9da8-e271b2360a82")]
    public class EqlObject
    {
        /// <summary>
        /// A subclass that declares a field of the same name, as EqlWriter does, hides this one, so
        /// assignments made through that subclass do not reach it.
        /// </summary>
        public VSS_USAGE_TYPE m_usageType;
        public EqlObject()
        {
        }
        
        public virtual string Name
        {
            get
            {
                return "Name not defined";
            }
        }
        
        public virtual string Label
        {
            get
            {
                return Name;
            }
        }
        
        public virtual int ImageIndex
        {
            get
            {
                return (int) EqlSettings.ICONS.cyleria16;
            }
        }
        
        public virtual string Id
        {
            get
            {
                return "Id not defined";
            }
        }
        
        public virtual string ObjectId
        {
            get
            {
                return "ObjectId not defined";
            }
        }
    }
}
