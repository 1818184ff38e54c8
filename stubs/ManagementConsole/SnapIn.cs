// Stand-in for the MMC 3.0 managed SDK (Microsoft.ManagementConsole.dll): the snap-in base class,
// its registration attributes, its image list and the installer that registers it with MMC.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;

[assembly: InternalsVisibleTo("mmc")]

namespace Microsoft.ManagementConsole
{
    /// <summary>
    /// What the stand-in asks of the host window (mmc.exe).
    /// </summary>
    internal interface IConsoleHost
    {
        IWin32Window DialogOwner { get; }
        void ChildrenChanged(ScopeNode parent);
        void NodeChanged(ScopeNode node);
        void ActionsChanged();
        void SelectScopeNode(ScopeNode node);
        void ShowContextMenu(FormView view, Point screenPoint, bool onResultItem);
    }

    /// <summary>
    /// Base of a snap-in. Nodes made while it exists belong to it from their constructor on.
    /// </summary>
    public abstract class SnapIn
    {
        /// <summary>
        /// The snap-in being built or run; nodes take it in their constructor.
        /// </summary>
        internal static SnapIn s_current;

        internal IConsoleHost m_host;
        private ScopeNode m_rootNode;
        private readonly SnapInImageList m_smallImages = new SnapInImageList();
        private readonly Advanced.Console m_console;

        protected SnapIn()
        {
            s_current = this;
            m_console = new Advanced.Console(this);
        }

        public ScopeNode RootNode
        {
            get { return m_rootNode; }
            set
            {
                m_rootNode = value;
                if (value != null)
                {
                    value.SetSnapIn(this);
                }
            }
        }

        /// <summary>
        /// The stub offers only small images; the SDK's SnapIn also has a LargeImages list, which
        /// is absent here.
        /// </summary>
        public SnapInImageList SmallImages
        {
            get { return m_smallImages; }
        }

        public Advanced.Console Console
        {
            get { return m_console; }
        }

        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// Called when the snap-in is added to a console; false cancels the add.
        /// </summary>
        protected virtual bool OnShowInitializationWizard()
        {
            return true;
        }

        internal void DoInitialize()
        {
            OnInitialize();
        }

        internal bool DoShowInitializationWizard()
        {
            return OnShowInitializationWizard();
        }
    }

    /// <summary>
    /// The snap-in's images; nodes and actions refer to them by index.
    /// </summary>
    public sealed class SnapInImageList
    {
        internal readonly List<Icon> m_icons = new List<Icon>();

        internal SnapInImageList()
        {
        }

        public void Add(Icon icon)
        {
            m_icons.Add(icon);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInSettingsAttribute : Attribute
    {
        private readonly Guid m_guid;

        public SnapInSettingsAttribute(string snapInGuid)
        {
            m_guid = new Guid(snapInGuid);
        }

        public Guid Guid
        {
            get { return m_guid; }
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Vendor { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInAboutAttribute : Attribute
    {
        public SnapInAboutAttribute(string resourceModule)
        {
            ResourceModule = resourceModule;
        }

        public string ResourceModule { get; private set; }
        public bool ApplicationBaseRelative { get; set; }
        public int DisplayNameId { get; set; }
        public int DescriptionId { get; set; }
        public int VendorId { get; set; }
        public int VersionId { get; set; }
        public int LargeFolderBitmapId { get; set; }
        public int SmallFolderBitmapId { get; set; }
        public int SmallFolderSelectedBitmapId { get; set; }
        public int FolderBitmapsColorMask { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInHelpTopicAttribute : Attribute
    {
        public SnapInHelpTopicAttribute(string helpFile)
        {
            HelpFile = helpFile;
        }

        public string HelpFile { get; private set; }
        public bool ApplicationBaseRelative { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInLinkedHelpTopicAttribute : Attribute
    {
        public SnapInLinkedHelpTopicAttribute(string helpFile)
        {
            HelpFile = helpFile;
        }

        public string HelpFile { get; private set; }
        public bool ApplicationBaseRelative { get; set; }
    }

    /// <summary>
    /// Registers the snap-ins of the installer's assembly with MMC (HKLM
    /// SOFTWARE\Microsoft\MMC\SnapIns\FX:{guid}) on install and removes them on uninstall.
    /// </summary>
    public class SnapInInstaller : System.Configuration.Install.Installer
    {
        private const string SnapInsKey = @"SOFTWARE\Microsoft\MMC\SnapIns\FX:";
        private bool m_uninstalling;

        public override void Install(IDictionary stateSaver)
        {
            // Mono's installutil /u calls OnBeforeUninstall, then Install instead of Uninstall.
            if (m_uninstalling)
            {
                Uninstall(stateSaver);
                return;
            }
            base.Install(stateSaver);
            foreach (Type type in SnapInTypes())
            {
                SnapInSettingsAttribute settings = Settings(type);
                Assembly assembly = type.Assembly;
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SnapInsKey + settings.Guid.ToString("B")))
                {
                    key.SetValue("NameString", settings.DisplayName ?? "");
                    key.SetValue("Description", settings.Description ?? "");
                    key.SetValue("Provider", settings.Vendor ?? "");
                    // Only SnapInSettings is read here, so nothing from SnapInAbout is registered,
                    // unlike the SDK's installer, which takes the snap-in's about information from
                    // that attribute.
                    key.SetValue("Type", type.AssemblyQualifiedName);
                    key.SetValue("AssemblyName", assembly.FullName);
                    key.SetValue("ModuleName", System.IO.Path.GetFileName(assembly.Location));
                    key.SetValue("ApplicationBase", System.IO.Path.GetDirectoryName(assembly.Location));
                    key.SetValue("RuntimeVersion", assembly.ImageRuntimeVersion);
                    key.CreateSubKey("Standalone").Close();
                }
            }
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            m_uninstalling = true;
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            foreach (Type type in SnapInTypes())
            {
                Registry.LocalMachine.DeleteSubKeyTree(SnapInsKey + Settings(type).Guid.ToString("B"), false);
            }
        }

        private IEnumerable<Type> SnapInTypes()
        {
            foreach (Type type in GetType().Assembly.GetTypes())
            {
                if (typeof(SnapIn).IsAssignableFrom(type) && !type.IsAbstract && Settings(type) != null)
                {
                    yield return type;
                }
            }
        }

        private static SnapInSettingsAttribute Settings(Type type)
        {
            return (SnapInSettingsAttribute)Attribute.GetCustomAttribute(type, typeof(SnapInSettingsAttribute));
        }
    }
}
