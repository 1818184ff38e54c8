namespace ValvoRa.Properties
{
  [global::System.Diagnostics.DebuggerNonUserCode( )]
  [global::System.CodeDom.Compiler.GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0" )]
  internal class Resources
  {
    #region Fields (2)

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    #endregion Fields

    #region Constructors (1)

    internal Resources( )
    {
    }

    #endregion Constructors

    #region Properties

    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Advanced )]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if ( object.ReferenceEquals( resourceMan, null ) )
        {
          global::System.Resources.ResourceManager manager =
            new global::System.Resources.ResourceManager( "ValvoRa.Properties.Resources", typeof( Resources ).Assembly );
          resourceMan = manager;
        }
        return resourceMan;
      }
    }

    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Advanced )]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    internal static string ACT_BREAK_COPY_SET
    {
      get { return ResourceManager.GetString( "ACT_BREAK_COPY_SET", resourceCulture ); }
    }

    internal static string ACT_CLONE_RESTORE_NEW_DB
    {
      get { return ResourceManager.GetString( "ACT_CLONE_RESTORE_NEW_DB", resourceCulture ); }
    }

    internal static string ACT_COPY_CLIPBOARD
    {
      get { return ResourceManager.GetString( "ACT_COPY_CLIPBOARD", resourceCulture ); }
    }

    internal static string ACT_CREATE_COLLECT
    {
      get { return ResourceManager.GetString( "ACT_CREATE_COLLECT", resourceCulture ); }
    }

    internal static string ACT_CREATE_COPY_SET
    {
      get { return ResourceManager.GetString( "ACT_CREATE_COPY_SET", resourceCulture ); }
    }

    internal static string ACT_CREATE_NEW_SCHED
    {
      get { return ResourceManager.GetString( "ACT_CREATE_NEW_SCHED", resourceCulture ); }
    }

    internal static string ACT_CREATE_SCHED
    {
      get { return ResourceManager.GetString( "ACT_CREATE_SCHED", resourceCulture ); }
    }

    internal static string ACT_DEL_ALL_COPIES
    {
      get { return ResourceManager.GetString( "ACT_DEL_ALL_COPIES", resourceCulture ); }
    }

    internal static string ACT_DEL_COLLECT
    {
      get { return ResourceManager.GetString( "ACT_DEL_COLLECT", resourceCulture ); }
    }

    internal static string ACT_DEL_COPY_SET
    {
      get { return ResourceManager.GetString( "ACT_DEL_COPY_SET", resourceCulture ); }
    }

    internal static string ACT_DEL_SCHED
    {
      get { return ResourceManager.GetString( "ACT_DEL_SCHED", resourceCulture ); }
    }

    internal static string ACT_DETACH_DB
    {
      get { return ResourceManager.GetString( "ACT_DETACH_DB", resourceCulture ); }
    }

    internal static string ACT_IMPORT_AND_MOUNT_COPY_SET
    {
      get { return ResourceManager.GetString( "ACT_IMPORT_AND_MOUNT_COPY_SET", resourceCulture ); }
    }

    internal static string ACT_IMPORT_COPY
    {
      get { return ResourceManager.GetString( "ACT_IMPORT_COPY", resourceCulture ); }
    }

    internal static string ACT_IMPORT_COPY_SET
    {
      get { return ResourceManager.GetString( "ACT_IMPORT_COPY_SET", resourceCulture ); }
    }

    internal static string ACT_MOD_SCHED
    {
      get { return ResourceManager.GetString( "ACT_MOD_SCHED", resourceCulture ); }
    }

    internal static string ACT_MODIFY_COLLECT
    {
      get { return ResourceManager.GetString( "ACT_MODIFY_COLLECT", resourceCulture ); }
    }

    internal static string ACT_MOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "ACT_MOUNT_REPLICA", resourceCulture ); }
    }

    internal static string ACT_RESTORE_ALL_DB
    {
      get { return ResourceManager.GetString( "ACT_RESTORE_ALL_DB", resourceCulture ); }
    }

    internal static string ACT_RESTORE_DB
    {
      get { return ResourceManager.GetString( "ACT_RESTORE_DB", resourceCulture ); }
    }

    internal static string ACT_RESTORE_NEW_DB
    {
      get { return ResourceManager.GetString( "ACT_RESTORE_NEW_DB", resourceCulture ); }
    }

    internal static string ACT_RESTORE_VOL
    {
      get { return ResourceManager.GetString( "ACT_RESTORE_VOL", resourceCulture ); }
    }

    internal static string ACT_RUN_SCHED_NOW
    {
      get { return ResourceManager.GetString( "ACT_RUN_SCHED_NOW", resourceCulture ); }
    }

    internal static string ACT_SET_READ_ONLY
    {
      get { return ResourceManager.GetString( "ACT_SET_READ_ONLY", resourceCulture ); }
    }

    internal static string ACT_SET_READ_WRITE
    {
      get { return ResourceManager.GetString( "ACT_SET_READ_WRITE", resourceCulture ); }
    }

    internal static string ACT_SNAP_MOUNT_AS
    {
      get { return ResourceManager.GetString( "ACT_SNAP_MOUNT_AS", resourceCulture ); }
    }

    internal static string ACT_SNAP_UNMOUNT
    {
      get { return ResourceManager.GetString( "ACT_SNAP_UNMOUNT", resourceCulture ); }
    }

    internal static string ACT_UNMOUNT_LOGOFF
    {
      get { return ResourceManager.GetString( "ACT_UNMOUNT_LOGOFF", resourceCulture ); }
    }

    internal static string ACT_UNMOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "ACT_UNMOUNT_REPLICA", resourceCulture ); }
    }

    internal static string ACT_UNMOUNT_VOL
    {
      get { return ResourceManager.GetString( "ACT_UNMOUNT_VOL", resourceCulture ); }
    }

    internal static string ACT_VALIDATE_BCKP
    {
      get { return ResourceManager.GetString( "ACT_VALIDATE_BCKP", resourceCulture ); }
    }

    internal static string ACT_VALIDATE_BCKP_NOT_FND
    {
      get { return ResourceManager.GetString( "ACT_VALIDATE_BCKP_NOT_FND", resourceCulture ); }
    }

    internal static string ACT_VIEW_BCKP_DOC
    {
      get { return ResourceManager.GetString( "ACT_VIEW_BCKP_DOC", resourceCulture ); }
    }

    internal static string DESC_BREAK_COPY_SET
    {
      get { return ResourceManager.GetString( "DESC_BREAK_COPY_SET", resourceCulture ); }
    }

    internal static string DESC_CLONE_RESTORE_NEW_DB
    {
      get { return ResourceManager.GetString( "DESC_CLONE_RESTORE_NEW_DB", resourceCulture ); }
    }

    internal static string DESC_COPY_CLIPBOARD
    {
      get { return ResourceManager.GetString( "DESC_COPY_CLIPBOARD", resourceCulture ); }
    }

    internal static string DESC_CREATE_COLLECT
    {
      get { return ResourceManager.GetString( "DESC_CREATE_COLLECT", resourceCulture ); }
    }

    internal static string DESC_CREATE_COLLECT_COPY
    {
      get { return ResourceManager.GetString( "DESC_CREATE_COLLECT_COPY", resourceCulture ); }
    }

    internal static string DESC_CREATE_COMP_COPY
    {
      get { return ResourceManager.GetString( "DESC_CREATE_COMP_COPY", resourceCulture ); }
    }

    internal static string DESC_CREATE_NEW_SCHED
    {
      get { return ResourceManager.GetString( "DESC_CREATE_NEW_SCHED", resourceCulture ); }
    }

    internal static string DESC_CREATE_SCHED
    {
      get { return ResourceManager.GetString( "DESC_CREATE_SCHED", resourceCulture ); }
    }

    internal static string DESC_CREATE_VOL_COPY
    {
      get { return ResourceManager.GetString( "DESC_CREATE_VOL_COPY", resourceCulture ); }
    }

    internal static string DESC_DEL_ALL_COPIES
    {
      get { return ResourceManager.GetString( "DESC_DEL_ALL_COPIES", resourceCulture ); }
    }

    internal static string DESC_DEL_COLLECT
    {
      get { return ResourceManager.GetString( "DESC_DEL_COLLECT", resourceCulture ); }
    }

    internal static string DESC_DEL_COPY_SET
    {
      get { return ResourceManager.GetString( "DESC_DEL_COPY_SET", resourceCulture ); }
    }

    internal static string DESC_DEL_SCHED
    {
      get { return ResourceManager.GetString( "DESC_DEL_SCHED", resourceCulture ); }
    }

    internal static string DESC_DETACH_DB
    {
      get { return ResourceManager.GetString( "DESC_DETACH_DB", resourceCulture ); }
    }

    internal static string DESC_IMPORT_AND_MOUNT_COPY_SET
    {
      get { return ResourceManager.GetString( "DESC_IMPORT_AND_MOUNT_COPY_SET", resourceCulture ); }
    }

    internal static string DESC_IMPORT_COPY
    {
      get { return ResourceManager.GetString( "DESC_IMPORT_COPY", resourceCulture ); }
    }

    internal static string DESC_IMPORT_COPY_SET
    {
      get { return ResourceManager.GetString( "DESC_IMPORT_COPY_SET", resourceCulture ); }
    }

    internal static string DESC_MOD_SCHED
    {
      get { return ResourceManager.GetString( "DESC_MOD_SCHED", resourceCulture ); }
    }

    internal static string DESC_MODIFY_COLLECT
    {
      get { return ResourceManager.GetString( "DESC_MODIFY_COLLECT", resourceCulture ); }
    }

    internal static string DESC_MOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "DESC_MOUNT_REPLICA", resourceCulture ); }
    }

    internal static string DESC_RESTORE_DB
    {
      get { return ResourceManager.GetString( "DESC_RESTORE_DB", resourceCulture ); }
    }

    internal static string DESC_RESTORE_NEW_DB
    {
      get { return ResourceManager.GetString( "DESC_RESTORE_NEW_DB", resourceCulture ); }
    }

    internal static string DESC_RESTORE_VOL
    {
      get { return ResourceManager.GetString( "DESC_RESTORE_VOL", resourceCulture ); }
    }

    internal static string DESC_RUN_SCHED_NOW
    {
      get { return ResourceManager.GetString( "DESC_RUN_SCHED_NOW", resourceCulture ); }
    }

    internal static string DESC_SELECT_COMP
    {
      get { return ResourceManager.GetString( "DESC_SELECT_COMP", resourceCulture ); }
    }

    internal static string DESC_SET_READ_ONLY
    {
      get { return ResourceManager.GetString( "DESC_SET_READ_ONLY", resourceCulture ); }
    }

    internal static string DESC_SET_READ_WRITE
    {
      get { return ResourceManager.GetString( "DESC_SET_READ_WRITE", resourceCulture ); }
    }

    internal static string DESC_SNAP_MOUNT_AS
    {
      get { return ResourceManager.GetString( "DESC_SNAP_MOUNT_AS", resourceCulture ); }
    }

    internal static string DESC_SNAP_UNMOUNT
    {
      get { return ResourceManager.GetString( "DESC_SNAP_UNMOUNT", resourceCulture ); }
    }

    internal static string DESC_UNMOUNT_LOGOFF
    {
      get { return ResourceManager.GetString( "DESC_UNMOUNT_LOGOFF", resourceCulture ); }
    }

    internal static string DESC_UNMOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "DESC_UNMOUNT_REPLICA", resourceCulture ); }
    }

    internal static string DESC_UNMOUNT_VOL
    {
      get { return ResourceManager.GetString( "DESC_UNMOUNT_VOL", resourceCulture ); }
    }

    internal static string DESC_VALIDATE_BCKP
    {
      get { return ResourceManager.GetString( "DESC_VALIDATE_BCKP", resourceCulture ); }
    }

    internal static string DESC_VIEW_BCKP_DOC
    {
      get { return ResourceManager.GetString( "DESC_VIEW_BCKP_DOC", resourceCulture ); }
    }

    internal static string DOUBLE_BKSLASH
    {
      get { return ResourceManager.GetString( "DOUBLE_BKSLASH", resourceCulture ); }
    }

    internal static string GLOBAL_SNAP_ACCESS
    {
      get { return ResourceManager.GetString( "GLOBAL_SNAP_ACCESS", resourceCulture ); }
    }

    internal static string LBL_ALWAYS_USE_PROV
    {
      get { return ResourceManager.GetString( "LBL_ALWAYS_USE_PROV", resourceCulture ); }
    }

    internal static string LBL_AUTO_SELECT_PROV
    {
      get { return ResourceManager.GetString( "LBL_AUTO_SELECT_PROV", resourceCulture ); }
    }

    internal static string LBL_BCKP_OPTNS
    {
      get { return ResourceManager.GetString( "LBL_BCKP_OPTNS", resourceCulture ); }
    }

    internal static string LBL_BCKP_TYPE
    {
      get { return ResourceManager.GetString( "LBL_BCKP_TYPE", resourceCulture ); }
    }

    internal static string LBL_BKP_CLONE
    {
      get { return ResourceManager.GetString( "LBL_BKP_CLONE", resourceCulture ); }
    }

    internal static string LBL_BKP_DIFF
    {
      get { return ResourceManager.GetString( "LBL_BKP_DIFF", resourceCulture ); }
    }

    internal static string LBL_BKP_TYPE
    {
      get { return ResourceManager.GetString( "LBL_BKP_TYPE", resourceCulture ); }
    }

    internal static string LBL_BUTTON_BACK
    {
      get { return ResourceManager.GetString( "LBL_BUTTON_BACK", resourceCulture ); }
    }

    internal static string LBL_BUTTON_CANCEL
    {
      get { return ResourceManager.GetString( "LBL_BUTTON_CANCEL", resourceCulture ); }
    }

    internal static string LBL_BUTTON_CLOSE
    {
      get { return ResourceManager.GetString( "LBL_BUTTON_CLOSE", resourceCulture ); }
    }

    internal static string LBL_BUTTON_FINISH
    {
      get { return ResourceManager.GetString( "LBL_BUTTON_FINISH", resourceCulture ); }
    }

    internal static string LBL_BUTTON_NEXT
    {
      get { return ResourceManager.GetString( "LBL_BUTTON_NEXT", resourceCulture ); }
    }

    internal static string LBL_BUTTON_OK
    {
      get { return ResourceManager.GetString( "LBL_BUTTON_OK", resourceCulture ); }
    }

    internal static string LBL_BUTTON_SAVE_AS
    {
      get { return ResourceManager.GetString( "LBL_BUTTON_SAVE_AS", resourceCulture ); }
    }

    internal static string LBL_CHAP_ADD_GRP
    {
      get { return ResourceManager.GetString( "LBL_CHAP_ADD_GRP", resourceCulture ); }
    }

    internal static string LBL_CHAP_DEL_GRP
    {
      get { return ResourceManager.GetString( "LBL_CHAP_DEL_GRP", resourceCulture ); }
    }

    internal static string LBL_CHAP_GRP_NAME
    {
      get { return ResourceManager.GetString( "LBL_CHAP_GRP_NAME", resourceCulture ); }
    }

    internal static string LBL_CHAP_MOD_GRP
    {
      get { return ResourceManager.GetString( "LBL_CHAP_MOD_GRP", resourceCulture ); }
    }

    internal static string LBL_CHAP_PASSWORD
    {
      get { return ResourceManager.GetString( "LBL_CHAP_PASSWORD", resourceCulture ); }
    }

    internal static string LBL_CHAP_PS_ACCESS
    {
      get { return ResourceManager.GetString( "LBL_CHAP_PS_ACCESS", resourceCulture ); }
    }

    internal static string LBL_CHAP_USER
    {
      get { return ResourceManager.GetString( "LBL_CHAP_USER", resourceCulture ); }
    }

    internal static string LBL_CLMN_APP
    {
      get { return ResourceManager.GetString( "LBL_CLMN_APP", resourceCulture ); }
    }

    internal static string LBL_CLMN_CLONES
    {
      get { return ResourceManager.GetString( "LBL_CLMN_CLONES", resourceCulture ); }
    }

    internal static string LBL_CLMN_COMP
    {
      get { return ResourceManager.GetString( "LBL_CLMN_COMP", resourceCulture ); }
    }

    internal static string LBL_CLMN_COPY
    {
      get { return ResourceManager.GetString( "LBL_CLMN_COPY", resourceCulture ); }
    }

    internal static string LBL_CLMN_COUNT
    {
      get { return ResourceManager.GetString( "LBL_CLMN_COUNT", resourceCulture ); }
    }

    internal static string LBL_CLMN_FILE_SYS
    {
      get { return ResourceManager.GetString( "LBL_CLMN_FILE_SYS", resourceCulture ); }
    }

    internal static string LBL_CLMN_OBJ_NAME
    {
      get { return ResourceManager.GetString( "LBL_CLMN_OBJ_NAME", resourceCulture ); }
    }

    internal static string LBL_CLMN_PROV
    {
      get { return ResourceManager.GetString( "LBL_CLMN_PROV", resourceCulture ); }
    }

    internal static string LBL_CLMN_PROVIDER
    {
      get { return ResourceManager.GetString( "LBL_CLMN_PROVIDER", resourceCulture ); }
    }

    internal static string LBL_CLMN_REPLICA
    {
      get { return ResourceManager.GetString( "LBL_CLMN_REPLICA", resourceCulture ); }
    }

    internal static string LBL_CLMN_SCHED_TARGET
    {
      get { return ResourceManager.GetString( "LBL_CLMN_SCHED_TARGET", resourceCulture ); }
    }

    internal static string LBL_CLMN_TYPE
    {
      get { return ResourceManager.GetString( "LBL_CLMN_TYPE", resourceCulture ); }
    }

    internal static string LBL_CLMN_USAGE_TYPE
    {
      get { return ResourceManager.GetString( "LBL_CLMN_USAGE_TYPE", resourceCulture ); }
    }

    internal static string LBL_CLMN_USER_COMMENT
    {
      get { return ResourceManager.GetString( "LBL_CLMN_USER_COMMENT", resourceCulture ); }
    }

    internal static string LBL_CLMN_VER
    {
      get { return ResourceManager.GetString( "LBL_CLMN_VER", resourceCulture ); }
    }

    internal static string LBL_CLMN_VOL
    {
      get { return ResourceManager.GetString( "LBL_CLMN_VOL", resourceCulture ); }
    }

    internal static string LBL_CLMN_VOL_LABEL
    {
      get { return ResourceManager.GetString( "LBL_CLMN_VOL_LABEL", resourceCulture ); }
    }

    internal static string LBL_CLONE
    {
      get { return ResourceManager.GetString( "LBL_CLONE", resourceCulture ); }
    }

    internal static string LBL_COLLECT_LIST
    {
      get { return ResourceManager.GetString( "LBL_COLLECT_LIST", resourceCulture ); }
    }

    internal static string LBL_COLLECT_NAME
    {
      get { return ResourceManager.GetString( "LBL_COLLECT_NAME", resourceCulture ); }
    }

    internal static string LBL_COLLECT_TYPE
    {
      get { return ResourceManager.GetString( "LBL_COLLECT_TYPE", resourceCulture ); }
    }

    internal static string LBL_COMPONENTS
    {
      get { return ResourceManager.GetString( "LBL_COMPONENTS", resourceCulture ); }
    }

    internal static string LBL_CS_HTML_VIEW
    {
      get { return ResourceManager.GetString( "LBL_CS_HTML_VIEW", resourceCulture ); }
    }

    internal static string LBL_DEF_BCKP_FOLDER
    {
      get { return ResourceManager.GetString( "LBL_DEF_BCKP_FOLDER", resourceCulture ); }
    }

    internal static string LBL_DEF_COLL_FOLDER
    {
      get { return ResourceManager.GetString( "LBL_DEF_COLL_FOLDER", resourceCulture ); }
    }

    internal static string LBL_DEFAULT_BKP
    {
      get { return ResourceManager.GetString( "LBL_DEFAULT_BKP", resourceCulture ); }
    }

    internal static string LBL_DEFAULT_PRVDR
    {
      get { return ResourceManager.GetString( "LBL_DEFAULT_PRVDR", resourceCulture ); }
    }

    internal static string LBL_DIAG_LOGOFF
    {
      get { return ResourceManager.GetString( "LBL_DIAG_LOGOFF", resourceCulture ); }
    }

    internal static string LBL_DIAG_LOGOFF_DEL
    {
      get { return ResourceManager.GetString( "LBL_DIAG_LOGOFF_DEL", resourceCulture ); }
    }

    internal static string LBL_DIFF
    {
      get { return ResourceManager.GetString( "LBL_DIFF", resourceCulture ); }
    }

    internal static string LBL_DISP_TEXT_ORIG_COMP
    {
      get { return ResourceManager.GetString( "LBL_DISP_TEXT_ORIG_COMP", resourceCulture ); }
    }

    internal static string LBL_DUPLICATE_INSTANCE
    {
      get { return ResourceManager.GetString( "LBL_DUPLICATE_INSTANCE", resourceCulture ); }
    }

    internal static string LBL_EVENT_LOG_SOURCE
    {
      get { return ResourceManager.GetString( "LBL_EVENT_LOG_SOURCE", resourceCulture ); }
    }

    internal static string LBL_EXPERIMENTAL_WRITER
    {
      get { return ResourceManager.GetString( "LBL_EXPERIMENTAL_WRITER", resourceCulture ); }
    }

    internal static string LBL_GLOBAL_SNAP_ACCESS_MENU
    {
      get { return ResourceManager.GetString( "LBL_GLOBAL_SNAP_ACCESS_MENU", resourceCulture ); }
    }

    internal static string LBL_KEEP_COUNT
    {
      get { return ResourceManager.GetString( "LBL_KEEP_COUNT", resourceCulture ); }
    }

    internal static string LBL_KEEP_COUNT_SETTING
    {
      get { return ResourceManager.GetString( "LBL_KEEP_COUNT_SETTING", resourceCulture ); }
    }

    internal static string LBL_LOGICAL_PATH
    {
      get { return ResourceManager.GetString( "LBL_LOGICAL_PATH", resourceCulture ); }
    }

    internal static string LBL_MAX_KEEP_COUNT
    {
      get { return ResourceManager.GetString( "LBL_MAX_KEEP_COUNT", resourceCulture ); }
    }

    internal static string LBL_MGMT_ACCESS
    {
      get { return ResourceManager.GetString( "LBL_MGMT_ACCESS", resourceCulture ); }
    }

    internal static string LBL_MGMT_ACCESS_MENU
    {
      get { return ResourceManager.GetString( "LBL_MGMT_ACCESS_MENU", resourceCulture ); }
    }

    internal static string LBL_MISSING_COMPONENTS
    {
      get { return ResourceManager.GetString( "LBL_MISSING_COMPONENTS", resourceCulture ); }
    }

    internal static string LBL_MISSING_VOLUMES
    {
      get { return ResourceManager.GetString( "LBL_MISSING_VOLUMES", resourceCulture ); }
    }

    internal static string LBL_MNTD_COPY_VOL
    {
      get { return ResourceManager.GetString( "LBL_MNTD_COPY_VOL", resourceCulture ); }
    }

    internal static string LBL_MOUNT_LETTER
    {
      get { return ResourceManager.GetString( "LBL_MOUNT_LETTER", resourceCulture ); }
    }

    internal static string LBL_MOUNT_POINT
    {
      get { return ResourceManager.GetString( "LBL_MOUNT_POINT", resourceCulture ); }
    }

    internal static string LBL_NUM_DB
    {
      get { return ResourceManager.GetString( "LBL_NUM_DB", resourceCulture ); }
    }

    internal static string LBL_NUM_DEP_COMP
    {
      get { return ResourceManager.GetString( "LBL_NUM_DEP_COMP", resourceCulture ); }
    }

    internal static string LBL_NUM_FILES
    {
      get { return ResourceManager.GetString( "LBL_NUM_FILES", resourceCulture ); }
    }

    internal static string LBL_NUM_LOG
    {
      get { return ResourceManager.GetString( "LBL_NUM_LOG", resourceCulture ); }
    }

    internal static string LBL_ONE_TIME_SETTINGS
    {
      get { return ResourceManager.GetString( "LBL_ONE_TIME_SETTINGS", resourceCulture ); }
    }

    internal static string LBL_PAGE_APP
    {
      get { return ResourceManager.GetString( "LBL_PAGE_APP", resourceCulture ); }
    }

    internal static string LBL_PAGE_APP_REQ
    {
      get { return ResourceManager.GetString( "LBL_PAGE_APP_REQ", resourceCulture ); }
    }

    internal static string LBL_PAGE_BKP_SUMMARY
    {
      get { return ResourceManager.GetString( "LBL_PAGE_BKP_SUMMARY", resourceCulture ); }
    }

    internal static string LBL_PAGE_BKP_TYPE
    {
      get { return ResourceManager.GetString( "LBL_PAGE_BKP_TYPE", resourceCulture ); }
    }

    internal static string LBL_PAGE_CLONE
    {
      get { return ResourceManager.GetString( "LBL_PAGE_CLONE", resourceCulture ); }
    }

    internal static string LBL_PAGE_CLONE_INFO
    {
      get { return ResourceManager.GetString( "LBL_PAGE_CLONE_INFO", resourceCulture ); }
    }

    internal static string LBL_PAGE_CLONE_SETTING
    {
      get { return ResourceManager.GetString( "LBL_PAGE_CLONE_SETTING", resourceCulture ); }
    }

    internal static string LBL_PAGE_COLL_CAPTION
    {
      get { return ResourceManager.GetString( "LBL_PAGE_COLL_CAPTION", resourceCulture ); }
    }

    internal static string LBL_PAGE_COLL_NAME
    {
      get { return ResourceManager.GetString( "LBL_PAGE_COLL_NAME", resourceCulture ); }
    }

    internal static string LBL_PAGE_COMMENT
    {
      get { return ResourceManager.GetString( "LBL_PAGE_COMMENT", resourceCulture ); }
    }

    internal static string LBL_PAGE_COMMENT_INFO
    {
      get { return ResourceManager.GetString( "LBL_PAGE_COMMENT_INFO", resourceCulture ); }
    }

    internal static string LBL_PAGE_COMP
    {
      get { return ResourceManager.GetString( "LBL_PAGE_COMP", resourceCulture ); }
    }

    internal static string LBL_PAGE_COMP_DNE
    {
      get { return ResourceManager.GetString( "LBL_PAGE_COMP_DNE", resourceCulture ); }
    }

    internal static string LBL_PAGE_COPY_NO_SUPP
    {
      get { return ResourceManager.GetString( "LBL_PAGE_COPY_NO_SUPP", resourceCulture ); }
    }

    internal static string LBL_PAGE_DIFF
    {
      get { return ResourceManager.GetString( "LBL_PAGE_DIFF", resourceCulture ); }
    }

    internal static string LBL_PAGE_DIFF_INFO
    {
      get { return ResourceManager.GetString( "LBL_PAGE_DIFF_INFO", resourceCulture ); }
    }

    internal static string LBL_PAGE_MISSING_COMPONENT
    {
      get { return ResourceManager.GetString( "LBL_PAGE_MISSING_COMPONENT", resourceCulture ); }
    }

    internal static string LBL_PAGE_NAME
    {
      get { return ResourceManager.GetString( "LBL_PAGE_NAME", resourceCulture ); }
    }

    internal static string LBL_PAGE_NOT_SELECT
    {
      get { return ResourceManager.GetString( "LBL_PAGE_NOT_SELECT", resourceCulture ); }
    }

    internal static string LBL_PAGE_NUM
    {
      get { return ResourceManager.GetString( "LBL_PAGE_NUM", resourceCulture ); }
    }

    internal static string LBL_PAGE_PROV
    {
      get { return ResourceManager.GetString( "LBL_PAGE_PROV", resourceCulture ); }
    }

    internal static string LBL_PAGE_REP_SETTING
    {
      get { return ResourceManager.GetString( "LBL_PAGE_REP_SETTING", resourceCulture ); }
    }

    internal static string LBL_PAGE_REPLICA
    {
      get { return ResourceManager.GetString( "LBL_PAGE_REPLICA", resourceCulture ); }
    }

    internal static string LBL_PAGE_REPLICA_INFO
    {
      get { return ResourceManager.GetString( "LBL_PAGE_REPLICA_INFO", resourceCulture ); }
    }

    internal static string LBL_PAGE_SELECT_APP
    {
      get { return ResourceManager.GetString( "LBL_PAGE_SELECT_APP", resourceCulture ); }
    }

    internal static string LBL_PAGE_SELECT_COMP
    {
      get { return ResourceManager.GetString( "LBL_PAGE_SELECT_COMP", resourceCulture ); }
    }

    internal static string LBL_PAGE_SELECT_COPY
    {
      get { return ResourceManager.GetString( "LBL_PAGE_SELECT_COPY", resourceCulture ); }
    }

    internal static string LBL_PAGE_SELECT_TYPE
    {
      get { return ResourceManager.GetString( "LBL_PAGE_SELECT_TYPE", resourceCulture ); }
    }

    internal static string LBL_PAGE_SELECT_VOL
    {
      get { return ResourceManager.GetString( "LBL_PAGE_SELECT_VOL", resourceCulture ); }
    }

    internal static string LBL_PAGE_SNAP_SETTING
    {
      get { return ResourceManager.GetString( "LBL_PAGE_SNAP_SETTING", resourceCulture ); }
    }

    internal static string LBL_PAGE_UNSUPPORTED_WRITERS
    {
      get { return ResourceManager.GetString( "LBL_PAGE_UNSUPPORTED_WRITERS", resourceCulture ); }
    }

    internal static string LBL_PAGE_VER_CLONE
    {
      get { return ResourceManager.GetString( "LBL_PAGE_VER_CLONE", resourceCulture ); }
    }

    internal static string LBL_PAGE_VER_REPLICA
    {
      get { return ResourceManager.GetString( "LBL_PAGE_VER_REPLICA", resourceCulture ); }
    }

    internal static string LBL_PAGE_VER_SNAP
    {
      get { return ResourceManager.GetString( "LBL_PAGE_VER_SNAP", resourceCulture ); }
    }

    internal static string LBL_PAGE_VOL
    {
      get { return ResourceManager.GetString( "LBL_PAGE_VOL", resourceCulture ); }
    }

    internal static string LBL_PAGE_VOL_REQ
    {
      get { return ResourceManager.GetString( "LBL_PAGE_VOL_REQ", resourceCulture ); }
    }

    internal static string LBL_REPLICA
    {
      get { return ResourceManager.GetString( "LBL_REPLICA", resourceCulture ); }
    }

    internal static string LBL_SNAP_ACCESS
    {
      get { return ResourceManager.GetString( "LBL_SNAP_ACCESS", resourceCulture ); }
    }

    internal static string LBL_SNAP_MOUNTED_AS
    {
      get { return ResourceManager.GetString( "LBL_SNAP_MOUNTED_AS", resourceCulture ); }
    }

    internal static string LBL_SNAP_MOUNTED_AS_END
    {
      get { return ResourceManager.GetString( "LBL_SNAP_MOUNTED_AS_END", resourceCulture ); }
    }

    internal static string LBL_SNAPSHOT_ACCESS_MENU
    {
      get { return ResourceManager.GetString( "LBL_SNAPSHOT_ACCESS_MENU", resourceCulture ); }
    }

    internal static string LBL_TASK_NAME
    {
      get { return ResourceManager.GetString( "LBL_TASK_NAME", resourceCulture ); }
    }

    internal static string LBL_TORN_WARNING
    {
      get { return ResourceManager.GetString( "LBL_TORN_WARNING", resourceCulture ); }
    }

    internal static string LBL_TORN_WARNING_DETAILS
    {
      get { return ResourceManager.GetString( "LBL_TORN_WARNING_DETAILS", resourceCulture ); }
    }

    internal static string LBL_UNKNOWN_COLL
    {
      get { return ResourceManager.GetString( "LBL_UNKNOWN_COLL", resourceCulture ); }
    }

    internal static string LBL_UNSUPPORTED_WRITERS_IN_SMART_COPY
    {
      get { return ResourceManager.GetString( "LBL_UNSUPPORTED_WRITERS_IN_SMART_COPY", resourceCulture ); }
    }

    internal static string LBL_UNSUPPORTED_WRITERS_WARNING
    {
      get { return ResourceManager.GetString( "LBL_UNSUPPORTED_WRITERS_WARNING", resourceCulture ); }
    }

    internal static string LBL_UNSUPPORTED_WRITERS_WARNING_DETAILS
    {
      get { return ResourceManager.GetString( "LBL_UNSUPPORTED_WRITERS_WARNING_DETAILS", resourceCulture ); }
    }

    internal static string LBL_VDS_PRIORITY
    {
      get { return ResourceManager.GetString( "LBL_VDS_PRIORITY", resourceCulture ); }
    }

    internal static string LBL_VDS_PROVIDER
    {
      get { return ResourceManager.GetString( "LBL_VDS_PROVIDER", resourceCulture ); }
    }

    internal static string LBL_VDS_STRIPE_SIZE
    {
      get { return ResourceManager.GetString( "LBL_VDS_STRIPE_SIZE", resourceCulture ); }
    }

    internal static string LBL_VIEW__SCHED_ARGS
    {
      get { return ResourceManager.GetString( "LBL_VIEW__SCHED_ARGS", resourceCulture ); }
    }

    internal static string LBL_VIEW_APP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_APP", resourceCulture ); }
    }

    internal static string LBL_VIEW_APP_CONSISTENT
    {
      get { return ResourceManager.GetString( "LBL_VIEW_APP_CONSISTENT", resourceCulture ); }
    }

    internal static string LBL_VIEW_APP_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_APP_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_BACKUP_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_BACKUP_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_BASE_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_BASE_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_BASE_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_BASE_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_BCKP_DOC
    {
      get { return ResourceManager.GetString( "LBL_VIEW_BCKP_DOC", resourceCulture ); }
    }

    internal static string LBL_VIEW_BOOT
    {
      get { return ResourceManager.GetString( "LBL_VIEW_BOOT", resourceCulture ); }
    }

    internal static string LBL_VIEW_CAPTION
    {
      get { return ResourceManager.GetString( "LBL_VIEW_CAPTION", resourceCulture ); }
    }

    internal static string LBL_VIEW_CLASS_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_CLASS_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_CLONE_SNAP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_CLONE_SNAP", resourceCulture ); }
    }

    internal static string LBL_VIEW_COLLECT
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COLLECT", resourceCulture ); }
    }

    internal static string LBL_VIEW_COLLECT_LIST
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COLLECT_LIST", resourceCulture ); }
    }

    internal static string LBL_VIEW_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_COMP_BACKUP_SEL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COMP_BACKUP_SEL", resourceCulture ); }
    }

    internal static string LBL_VIEW_COMP_LABEL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COMP_LABEL", resourceCulture ); }
    }

    internal static string LBL_VIEW_COMP_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COMP_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_CREATED
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_CREATED", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_LIST
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_LIST", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_MECH
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_MECH", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_PROV_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_PROV_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_SET_CREATED
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_SET_CREATED", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_SET_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_SET_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_COPY_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_COPY_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_CREATED_BY
    {
      get { return ResourceManager.GetString( "LBL_VIEW_CREATED_BY", resourceCulture ); }
    }

    internal static string LBL_VIEW_DB_FILE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DB_FILE", resourceCulture ); }
    }

    internal static string LBL_VIEW_DB_LOG
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DB_LOG", resourceCulture ); }
    }

    internal static string LBL_VIEW_DBS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DBS", resourceCulture ); }
    }

    internal static string LBL_VIEW_DEP_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DEP_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_DEP_PATH
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DEP_PATH", resourceCulture ); }
    }

    internal static string LBL_VIEW_DESC
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DESC", resourceCulture ); }
    }

    internal static string LBL_VIEW_DEV_OBJ
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DEV_OBJ", resourceCulture ); }
    }

    internal static string LBL_VIEW_DIFF_SNAP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DIFF_SNAP", resourceCulture ); }
    }

    internal static string LBL_VIEW_DOC
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DOC", resourceCulture ); }
    }

    internal static string LBL_VIEW_DRIVE_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_DRIVE_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_EXP_COPIES
    {
      get { return ResourceManager.GetString( "LBL_VIEW_EXP_COPIES", resourceCulture ); }
    }

    internal static string LBL_VIEW_EXPOSED_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_EXPOSED_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_EXPOSED_PATH
    {
      get { return ResourceManager.GetString( "LBL_VIEW_EXPOSED_PATH", resourceCulture ); }
    }

    internal static string LBL_VIEW_EXT_DEP_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_EXT_DEP_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_EXT_DEP_PATH
    {
      get { return ResourceManager.GetString( "LBL_VIEW_EXT_DEP_PATH", resourceCulture ); }
    }

    internal static string LBL_VIEW_EXT_DEP_WRITER
    {
      get { return ResourceManager.GetString( "LBL_VIEW_EXT_DEP_WRITER", resourceCulture ); }
    }

    internal static string LBL_VIEW_FILE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_FILE", resourceCulture ); }
    }

    internal static string LBL_VIEW_FILE_SYS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_FILE_SYS", resourceCulture ); }
    }

    internal static string LBL_VIEW_FILES
    {
      get { return ResourceManager.GetString( "LBL_VIEW_FILES", resourceCulture ); }
    }

    internal static string LBL_VIEW_FULL_PATH
    {
      get { return ResourceManager.GetString( "LBL_VIEW_FULL_PATH", resourceCulture ); }
    }

    internal static string LBL_VIEW_HOST_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_HOST_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_ICON_DESC
    {
      get { return ResourceManager.GetString( "LBL_VIEW_ICON_DESC", resourceCulture ); }
    }

    internal static string LBL_VIEW_IMP_BASE_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_IMP_BASE_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_IMP_CLONE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_IMP_CLONE", resourceCulture ); }
    }

    internal static string LBL_VIEW_IMP_COPIES
    {
      get { return ResourceManager.GetString( "LBL_VIEW_IMP_COPIES", resourceCulture ); }
    }

    internal static string LBL_VIEW_IMP_DIFF
    {
      get { return ResourceManager.GetString( "LBL_VIEW_IMP_DIFF", resourceCulture ); }
    }

    internal static string LBL_VIEW_IMP_REPLICA
    {
      get { return ResourceManager.GetString( "LBL_VIEW_IMP_REPLICA", resourceCulture ); }
    }

    internal static string LBL_VIEW_IMP_REPLICA_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_IMP_REPLICA_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_IMP_SNAP_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_IMP_SNAP_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_INST_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_INST_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_LABEL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_LABEL", resourceCulture ); }
    }

    internal static string LBL_VIEW_LAST_VALID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_LAST_VALID", resourceCulture ); }
    }

    internal static string LBL_VIEW_LEGACY_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_LEGACY_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_LOGICAL_PATH
    {
      get { return ResourceManager.GetString( "LBL_VIEW_LOGICAL_PATH", resourceCulture ); }
    }

    internal static string LBL_VIEW_LOGS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_LOGS", resourceCulture ); }
    }

    internal static string LBL_VIEW_MASTER_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_MASTER_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_MAX_COMP_LEN
    {
      get { return ResourceManager.GetString( "LBL_VIEW_MAX_COMP_LEN", resourceCulture ); }
    }

    internal static string LBL_VIEW_MODEL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_MODEL", resourceCulture ); }
    }

    internal static string LBL_VIEW_MOUNTED_AS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_MOUNTED_AS", resourceCulture ); }
    }

    internal static string LBL_VIEW_NOT_AVAIL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_NOT_AVAIL", resourceCulture ); }
    }

    internal static string LBL_VIEW_NUM_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_NUM_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_NUM_COPIES
    {
      get { return ResourceManager.GetString( "LBL_VIEW_NUM_COPIES", resourceCulture ); }
    }

    internal static string LBL_VIEW_OBJ_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_OBJ_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_OBJ_LIST_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_OBJ_LIST_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_ORIG_OBJ
    {
      get { return ResourceManager.GetString( "LBL_VIEW_ORIG_OBJ", resourceCulture ); }
    }

    internal static string LBL_VIEW_ORIG_SYS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_ORIG_SYS", resourceCulture ); }
    }

    internal static string LBL_VIEW_ORIG_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_ORIG_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_PART_FILE_SUPP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PART_FILE_SUPP", resourceCulture ); }
    }

    internal static string LBL_VIEW_PNP_DEV_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PNP_DEV_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROPERTY
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROPERTY", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROVIDER_CLASS_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROVIDER_CLASS_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROVIDER_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROVIDER_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROVIDER_PRVDR_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROVIDER_PRVDR_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROVIDER_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROVIDER_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROVIDER_VER_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROVIDER_VER_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROVIDER_VERSION
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROVIDER_VERSION", resourceCulture ); }
    }

    internal static string LBL_VIEW_PROVIDERS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PROVIDERS", resourceCulture ); }
    }

    internal static string LBL_VIEW_PSA_VOL_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PSA_VOL_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_PSA_VOL_NUM
    {
      get { return ResourceManager.GetString( "LBL_VIEW_PSA_VOL_NUM", resourceCulture ); }
    }

    internal static string LBL_VIEW_READ_ONLY_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_READ_ONLY_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_REPLICA_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_REPLICA_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_REPLICA_SNAP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_REPLICA_SNAP", resourceCulture ); }
    }

    internal static string LBL_VIEW_REPLICA_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_REPLICA_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_ROOT_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_ROOT_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_KEEP_COUNT
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_KEEP_COUNT", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_LASTRN
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_LASTRN", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_LIST_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_LIST_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_NEXTRN
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_NEXTRN", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_OID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_OID", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_RESULT
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_RESULT", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_STATS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_STATS", resourceCulture ); }
    }

    internal static string LBL_VIEW_SCHED_TASK
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SCHED_TASK", resourceCulture ); }
    }

    internal static string LBL_VIEW_SELECT_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SELECT_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_SERIAL_NUM
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SERIAL_NUM", resourceCulture ); }
    }

    internal static string LBL_VIEW_SERVICE_SYS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SERVICE_SYS", resourceCulture ); }
    }

    internal static string LBL_VIEW_SHADOW_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SHADOW_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_SNAP_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SNAP_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_SNAP_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SNAP_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_SNAP_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SNAP_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_STATUS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_STATUS", resourceCulture ); }
    }

    internal static string LBL_VIEW_SUPP_CLONE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SUPP_CLONE", resourceCulture ); }
    }

    internal static string LBL_VIEW_SUPP_DIFF
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SUPP_DIFF", resourceCulture ); }
    }

    internal static string LBL_VIEW_SUPP_REPLICA
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SUPP_REPLICA", resourceCulture ); }
    }

    internal static string LBL_VIEW_SUSPND_WRTR
    {
      get { return ResourceManager.GetString( "LBL_VIEW_SUSPND_WRTR", resourceCulture ); }
    }

    internal static string LBL_VIEW_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_UNSUPP_COMP
    {
      get { return ResourceManager.GetString( "LBL_VIEW_UNSUPP_COMP", resourceCulture ); }
    }

    internal static string LBL_VIEW_UNSUPP_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_UNSUPP_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_USAGE_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_USAGE_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_USER_TAG
    {
      get { return ResourceManager.GetString( "LBL_VIEW_USER_TAG", resourceCulture ); }
    }

    internal static string LBL_VIEW_VALUE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VALUE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_FLAGS
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_FLAGS", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_LIST
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_LIST", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_NAME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_NAME", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_REBUILD
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_REBUILD", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_STRIPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_STRIPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VDS_VER
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VDS_VER", resourceCulture ); }
    }

    internal static string LBL_VIEW_VER_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VER_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_LIST
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_LIST", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_MOUNTED_COPY
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_MOUNTED_COPY", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_NODE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_NODE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_OBJ_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_OBJ_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_SIZE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_SIZE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_SUP_CLONE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_SUP_CLONE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_SUP_DIFF
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_SUP_DIFF", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_SUP_REPLICA
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_SUP_REPLICA", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOL_VDS_ID
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOL_VDS_ID", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOLUME
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOLUME", resourceCulture ); }
    }

    internal static string LBL_VIEW_VOLUME_TYPE
    {
      get { return ResourceManager.GetString( "LBL_VIEW_VOLUME_TYPE", resourceCulture ); }
    }

    internal static string LBL_VIEW_WRITER
    {
      get { return ResourceManager.GetString( "LBL_VIEW_WRITER", resourceCulture ); }
    }

    internal static string LBL_VIEW_WRITER_LIST
    {
      get { return ResourceManager.GetString( "LBL_VIEW_WRITER_LIST", resourceCulture ); }
    }

    internal static string LBL_VOL_MOUNTED_COPY
    {
      get { return ResourceManager.GetString( "LBL_VOL_MOUNTED_COPY", resourceCulture ); }
    }

    internal static string LBL_VOLS_IN_SMART_COPY
    {
      get { return ResourceManager.GetString( "LBL_VOLS_IN_SMART_COPY", resourceCulture ); }
    }

    internal static string MSG_ATTACH_DB_SUCC
    {
      get { return ResourceManager.GetString( "MSG_ATTACH_DB_SUCC", resourceCulture ); }
    }

    internal static string MSG_ATTACH_INVALID_DOC
    {
      get { return ResourceManager.GetString( "MSG_ATTACH_INVALID_DOC", resourceCulture ); }
    }

    internal static string MSG_ATTACH_NEW_DB
    {
      get { return ResourceManager.GetString( "MSG_ATTACH_NEW_DB", resourceCulture ); }
    }

    internal static string MSG_ATTACH_REPLICA_SUCC
    {
      get { return ResourceManager.GetString( "MSG_ATTACH_REPLICA_SUCC", resourceCulture ); }
    }

    internal static string MSG_BREAK_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_BREAK_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_BREAK_REMOVE_VOL
    {
      get { return ResourceManager.GetString( "MSG_BREAK_REMOVE_VOL", resourceCulture ); }
    }

    internal static string MSG_BREAKING_COPY
    {
      get { return ResourceManager.GetString( "MSG_BREAKING_COPY", resourceCulture ); }
    }

    internal static string MSG_BREAKING_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_BREAKING_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_BROKEN_COUNT
    {
      get { return ResourceManager.GetString( "MSG_BROKEN_COUNT", resourceCulture ); }
    }

    internal static string MSG_BROKEN_COUNT_MID
    {
      get { return ResourceManager.GetString( "MSG_BROKEN_COUNT_MID", resourceCulture ); }
    }

    internal static string MSG_CANCEL_OP
    {
      get { return ResourceManager.GetString( "MSG_CANCEL_OP", resourceCulture ); }
    }

    internal static string MSG_CHAP_PASSWORD
    {
      get { return ResourceManager.GetString( "MSG_CHAP_PASSWORD", resourceCulture ); }
    }

    internal static string MSG_CLONE_MOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_CLONE_MOUNT_REPLICA", resourceCulture ); }
    }

    internal static string MSG_CLONE_MOUNT_REPLICA_END
    {
      get { return ResourceManager.GetString( "MSG_CLONE_MOUNT_REPLICA_END", resourceCulture ); }
    }

    internal static string MSG_CLONE_MOUNT_REPLICA_MID
    {
      get { return ResourceManager.GetString( "MSG_CLONE_MOUNT_REPLICA_MID", resourceCulture ); }
    }

    internal static string MSG_CLONE_MOUNT_SNAP
    {
      get { return ResourceManager.GetString( "MSG_CLONE_MOUNT_SNAP", resourceCulture ); }
    }

    internal static string MSG_COLL_NAMING_RULES
    {
      get { return ResourceManager.GetString( "MSG_COLL_NAMING_RULES", resourceCulture ); }
    }

    internal static string MSG_COMPONENT_EXISTS
    {
      get { return ResourceManager.GetString( "MSG_COMPONENT_EXISTS", resourceCulture ); }
    }

    internal static string MSG_CONT_DEL_REMAIN
    {
      get { return ResourceManager.GetString( "MSG_CONT_DEL_REMAIN", resourceCulture ); }
    }

    internal static string MSG_COPIES_NOT_DEL
    {
      get { return ResourceManager.GetString( "MSG_COPIES_NOT_DEL", resourceCulture ); }
    }

    internal static string MSG_CREATE_REPLICA_START
    {
      get { return ResourceManager.GetString( "MSG_CREATE_REPLICA_START", resourceCulture ); }
    }

    internal static string MSG_CREATING_SNAP_CLONES
    {
      get { return ResourceManager.GetString( "MSG_CREATING_SNAP_CLONES", resourceCulture ); }
    }

    internal static string MSG_DB_CONNECTION_TEST_FAILED
    {
      get { return ResourceManager.GetString( "MSG_DB_CONNECTION_TEST_FAILED", resourceCulture ); }
    }

    internal static string MSG_DB_NAME_IS_EMPTY
    {
      get { return ResourceManager.GetString( "MSG_DB_NAME_IS_EMPTY", resourceCulture ); }
    }

    internal static string MSG_DB_UNABLE_TO_CONNECT
    {
      get { return ResourceManager.GetString( "MSG_DB_UNABLE_TO_CONNECT", resourceCulture ); }
    }

    internal static string MSG_DEL_ALL_COPIES
    {
      get { return ResourceManager.GetString( "MSG_DEL_ALL_COPIES", resourceCulture ); }
    }

    internal static string MSG_DEL_ALL_CRED
    {
      get { return ResourceManager.GetString( "MSG_DEL_ALL_CRED", resourceCulture ); }
    }

    internal static string MSG_DEL_COLLECT
    {
      get { return ResourceManager.GetString( "MSG_DEL_COLLECT", resourceCulture ); }
    }

    internal static string MSG_DEL_COLLECT_2
    {
      get { return ResourceManager.GetString( "MSG_DEL_COLLECT_2", resourceCulture ); }
    }

    internal static string MSG_DEL_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_DEL_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_DEL_SCHED
    {
      get { return ResourceManager.GetString( "MSG_DEL_SCHED", resourceCulture ); }
    }

    internal static string MSG_DEL_UNKNOWN_COPY
    {
      get { return ResourceManager.GetString( "MSG_DEL_UNKNOWN_COPY", resourceCulture ); }
    }

    internal static string MSG_DELETING_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_DELETING_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_DELETING_SNAP_CLONES
    {
      get { return ResourceManager.GetString( "MSG_DELETING_SNAP_CLONES", resourceCulture ); }
    }

    internal static string MSG_DEMOTING_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_DEMOTING_REPLICA", resourceCulture ); }
    }

    internal static string MSG_DETACH_COMP_BEG
    {
      get { return ResourceManager.GetString( "MSG_DETACH_COMP_BEG", resourceCulture ); }
    }

    internal static string MSG_DETACH_COMP_END
    {
      get { return ResourceManager.GetString( "MSG_DETACH_COMP_END", resourceCulture ); }
    }

    internal static string MSG_DETACH_DB
    {
      get { return ResourceManager.GetString( "MSG_DETACH_DB", resourceCulture ); }
    }

    internal static string MSG_DUPLICATE_VOL_LABELS
    {
      get { return ResourceManager.GetString( "MSG_DUPLICATE_VOL_LABELS", resourceCulture ); }
    }

    internal static string MSG_EMAIL_SENT
    {
      get { return ResourceManager.GetString( "MSG_EMAIL_SENT", resourceCulture ); }
    }

    internal static string MSG_EMAIL_SUBJECT
    {
      get { return ResourceManager.GetString( "MSG_EMAIL_SUBJECT", resourceCulture ); }
    }

    internal static string MSG_EMPTY_VOL_NAME
    {
      get { return ResourceManager.GetString( "MSG_EMPTY_VOL_NAME", resourceCulture ); }
    }

    internal static string MSG_ERR_APP_LOAD
    {
      get { return ResourceManager.GetString( "MSG_ERR_APP_LOAD", resourceCulture ); }
    }

    internal static string MSG_ERR_APP_UNUSABLE
    {
      get { return ResourceManager.GetString( "MSG_ERR_APP_UNUSABLE", resourceCulture ); }
    }

    internal static string MSG_ERR_ATTACH_DB
    {
      get { return ResourceManager.GetString( "MSG_ERR_ATTACH_DB", resourceCulture ); }
    }

    internal static string MSG_ERR_ATTACH_DB_RETRY
    {
      get { return ResourceManager.GetString( "MSG_ERR_ATTACH_DB_RETRY", resourceCulture ); }
    }

    internal static string MSG_ERR_BCKP_PERMISSIONS
    {
      get { return ResourceManager.GetString( "MSG_ERR_BCKP_PERMISSIONS", resourceCulture ); }
    }

    internal static string MSG_ERR_BREAK_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_ERR_BREAK_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_ERR_BUTTON
    {
      get { return ResourceManager.GetString( "MSG_ERR_BUTTON", resourceCulture ); }
    }

    internal static string MSG_ERR_CAUGHT_EXCEPTION
    {
      get { return ResourceManager.GetString( "MSG_ERR_CAUGHT_EXCEPTION", resourceCulture ); }
    }

    internal static string MSG_ERR_CHAP_PWD_ASCII
    {
      get { return ResourceManager.GetString( "MSG_ERR_CHAP_PWD_ASCII", resourceCulture ); }
    }

    internal static string MSG_ERR_CHAP_PWD_LENGTH
    {
      get { return ResourceManager.GetString( "MSG_ERR_CHAP_PWD_LENGTH", resourceCulture ); }
    }

    internal static string MSG_ERR_CHAP_USER_ASCII
    {
      get { return ResourceManager.GetString( "MSG_ERR_CHAP_USER_ASCII", resourceCulture ); }
    }

    internal static string MSG_ERR_CHAP_USER_LENGTH
    {
      get { return ResourceManager.GetString( "MSG_ERR_CHAP_USER_LENGTH", resourceCulture ); }
    }

    internal static string MSG_ERR_COLL_PERMISSIONS
    {
      get { return ResourceManager.GetString( "MSG_ERR_COLL_PERMISSIONS", resourceCulture ); }
    }

    internal static string MSG_ERR_COLLECT_LOAD_BEG
    {
      get { return ResourceManager.GetString( "MSG_ERR_COLLECT_LOAD_BEG", resourceCulture ); }
    }

    internal static string MSG_ERR_COLLECT_LOAD_END
    {
      get { return ResourceManager.GetString( "MSG_ERR_COLLECT_LOAD_END", resourceCulture ); }
    }

    internal static string MSG_ERR_COMP_NO_HOST_VOL
    {
      get { return ResourceManager.GetString( "MSG_ERR_COMP_NO_HOST_VOL", resourceCulture ); }
    }

    internal static string MSG_ERR_COMP_UNUSUABLE
    {
      get { return ResourceManager.GetString( "MSG_ERR_COMP_UNUSUABLE", resourceCulture ); }
    }

    internal static string MSG_ERR_COPY_CLIPBOARD
    {
      get { return ResourceManager.GetString( "MSG_ERR_COPY_CLIPBOARD", resourceCulture ); }
    }

    internal static string MSG_ERR_COPY_CREATION
    {
      get { return ResourceManager.GetString( "MSG_ERR_COPY_CREATION", resourceCulture ); }
    }

    internal static string MSG_ERR_COPY_PROV_NOT_FND
    {
      get { return ResourceManager.GetString( "MSG_ERR_COPY_PROV_NOT_FND", resourceCulture ); }
    }

    internal static string MSG_ERR_CREATE_FOLDER
    {
      get { return ResourceManager.GetString( "MSG_ERR_CREATE_FOLDER", resourceCulture ); }
    }

    internal static string MSG_ERR_CREATE_NEW_FOLDER
    {
      get { return ResourceManager.GetString( "MSG_ERR_CREATE_NEW_FOLDER", resourceCulture ); }
    }

    internal static string MSG_ERR_CREATE_TASK
    {
      get { return ResourceManager.GetString( "MSG_ERR_CREATE_TASK", resourceCulture ); }
    }

    internal static string MSG_ERR_CREATING_COPY
    {
      get { return ResourceManager.GetString( "MSG_ERR_CREATING_COPY", resourceCulture ); }
    }

    internal static string MSG_ERR_DAYS
    {
      get { return ResourceManager.GetString( "MSG_ERR_DAYS", resourceCulture ); }
    }

    internal static string MSG_ERR_DEL_COLLECT
    {
      get { return ResourceManager.GetString( "MSG_ERR_DEL_COLLECT", resourceCulture ); }
    }

    internal static string MSG_ERR_DEL_COPY_BEG
    {
      get { return ResourceManager.GetString( "MSG_ERR_DEL_COPY_BEG", resourceCulture ); }
    }

    internal static string MSG_ERR_DEL_COPY_END
    {
      get { return ResourceManager.GetString( "MSG_ERR_DEL_COPY_END", resourceCulture ); }
    }

    internal static string MSG_ERR_DEL_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_ERR_DEL_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_ERR_DEL_GRP_PASSWD
    {
      get { return ResourceManager.GetString( "MSG_ERR_DEL_GRP_PASSWD", resourceCulture ); }
    }

    internal static string MSG_ERR_DEL_SCHED
    {
      get { return ResourceManager.GetString( "MSG_ERR_DEL_SCHED", resourceCulture ); }
    }

    internal static string MSG_ERR_DETACH_DB
    {
      get { return ResourceManager.GetString( "MSG_ERR_DETACH_DB", resourceCulture ); }
    }

    internal static string MSG_ERR_EMAIL_SENT
    {
      get { return ResourceManager.GetString( "MSG_ERR_EMAIL_SENT", resourceCulture ); }
    }

    internal static string MSG_ERR_EXCEPTION
    {
      get { return ResourceManager.GetString( "MSG_ERR_EXCEPTION", resourceCulture ); }
    }

    internal static string MSG_ERR_FAILED_LOG_OFF
    {
      get { return ResourceManager.GetString( "MSG_ERR_FAILED_LOG_OFF", resourceCulture ); }
    }

    internal static string MSG_ERR_FIND_CREATE_TASK
    {
      get { return ResourceManager.GetString( "MSG_ERR_FIND_CREATE_TASK", resourceCulture ); }
    }

    internal static string MSG_ERR_GET_APP_LIST
    {
      get { return ResourceManager.GetString( "MSG_ERR_GET_APP_LIST", resourceCulture ); }
    }

    internal static string MSG_ERR_GET_COLLECT_LIST
    {
      get { return ResourceManager.GetString( "MSG_ERR_GET_COLLECT_LIST", resourceCulture ); }
    }

    internal static string MSG_ERR_GET_COPY_LIST
    {
      get { return ResourceManager.GetString( "MSG_ERR_GET_COPY_LIST", resourceCulture ); }
    }

    internal static string MSG_ERR_GET_PASSWD
    {
      get { return ResourceManager.GetString( "MSG_ERR_GET_PASSWD", resourceCulture ); }
    }

    internal static string MSG_ERR_GET_VDS_LIST
    {
      get { return ResourceManager.GetString( "MSG_ERR_GET_VDS_LIST", resourceCulture ); }
    }

    internal static string MSG_ERR_GET_VOL_VDS_ID
    {
      get { return ResourceManager.GetString( "MSG_ERR_GET_VOL_VDS_ID", resourceCulture ); }
    }

    internal static string MSG_ERR_HR
    {
      get { return ResourceManager.GetString( "MSG_ERR_HR", resourceCulture ); }
    }

    internal static string MSG_ERR_IMPORT_COPY
    {
      get { return ResourceManager.GetString( "MSG_ERR_IMPORT_COPY", resourceCulture ); }
    }

    internal static string MSG_ERR_IMPORT_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_ERR_IMPORT_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_ERR_INCONS_DEV
    {
      get { return ResourceManager.GetString( "MSG_ERR_INCONS_DEV", resourceCulture ); }
    }

    internal static string MSG_ERR_INCONS_SNAP
    {
      get { return ResourceManager.GetString( "MSG_ERR_INCONS_SNAP", resourceCulture ); }
    }

    internal static string MSG_ERR_INVALID_ATTACH
    {
      get { return ResourceManager.GetString( "MSG_ERR_INVALID_ATTACH", resourceCulture ); }
    }

    internal static string MSG_ERR_INVALID_DOC_FORM
    {
      get { return ResourceManager.GetString( "MSG_ERR_INVALID_DOC_FORM", resourceCulture ); }
    }

    internal static string MSG_ERR_INVALID_PATH
    {
      get { return ResourceManager.GetString( "MSG_ERR_INVALID_PATH", resourceCulture ); }
    }

    internal static string MSG_ERR_ISCSI_TARGET
    {
      get { return ResourceManager.GetString( "MSG_ERR_ISCSI_TARGET", resourceCulture ); }
    }

    internal static string MSG_ERR_LIST_SCHED
    {
      get { return ResourceManager.GetString( "MSG_ERR_LIST_SCHED", resourceCulture ); }
    }

    internal static string MSG_ERR_LOAD_SETTING
    {
      get { return ResourceManager.GetString( "MSG_ERR_LOAD_SETTING", resourceCulture ); }
    }

    internal static string MSG_ERR_LOAD_SYS_SCHED
    {
      get { return ResourceManager.GetString( "MSG_ERR_LOAD_SYS_SCHED", resourceCulture ); }
    }

    internal static string MSG_ERR_LOAD_TASK
    {
      get { return ResourceManager.GetString( "MSG_ERR_LOAD_TASK", resourceCulture ); }
    }

    internal static string MSG_ERR_LOAD_TASK_END
    {
      get { return ResourceManager.GetString( "MSG_ERR_LOAD_TASK_END", resourceCulture ); }
    }

    internal static string MSG_ERR_LOG_OFF
    {
      get { return ResourceManager.GetString( "MSG_ERR_LOG_OFF", resourceCulture ); }
    }

    internal static string MSG_ERR_MOD_COPY_OPTNS
    {
      get { return ResourceManager.GetString( "MSG_ERR_MOD_COPY_OPTNS", resourceCulture ); }
    }

    internal static string MSG_ERR_MOD_VOL_ATTR
    {
      get { return ResourceManager.GetString( "MSG_ERR_MOD_VOL_ATTR", resourceCulture ); }
    }

    internal static string MSG_ERR_MOUNT_COPY
    {
      get { return ResourceManager.GetString( "MSG_ERR_MOUNT_COPY", resourceCulture ); }
    }

    internal static string MSG_ERR_MOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_ERR_MOUNT_REPLICA", resourceCulture ); }
    }

    internal static string MSG_ERR_NO_COMP_HOST
    {
      get { return ResourceManager.GetString( "MSG_ERR_NO_COMP_HOST", resourceCulture ); }
    }

    internal static string MSG_ERR_NO_COMP_IN_BCKP
    {
      get { return ResourceManager.GetString( "MSG_ERR_NO_COMP_IN_BCKP", resourceCulture ); }
    }

    internal static string MSG_ERR_NO_DEV_IN_BCKP
    {
      get { return ResourceManager.GetString( "MSG_ERR_NO_DEV_IN_BCKP", resourceCulture ); }
    }

    internal static string MSG_ERR_NOT_FOUND_END
    {
      get { return ResourceManager.GetString( "MSG_ERR_NOT_FOUND_END", resourceCulture ); }
    }

    internal static string MSG_ERR_NOT_SELECT_END
    {
      get { return ResourceManager.GetString( "MSG_ERR_NOT_SELECT_END", resourceCulture ); }
    }

    internal static string MSG_ERR_NULL_PARENT
    {
      get { return ResourceManager.GetString( "MSG_ERR_NULL_PARENT", resourceCulture ); }
    }

    internal static string MSG_ERR_PROGRS_COLL
    {
      get { return ResourceManager.GetString( "MSG_ERR_PROGRS_COLL", resourceCulture ); }
    }

    internal static string MSG_ERR_PROGRS_MOD_COLL
    {
      get { return ResourceManager.GetString( "MSG_ERR_PROGRS_MOD_COLL", resourceCulture ); }
    }

    internal static string MSG_ERR_READ_BCKP_DOC
    {
      get { return ResourceManager.GetString( "MSG_ERR_READ_BCKP_DOC", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_83
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_83", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_BCKUP
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_BCKUP", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_CORRUPT_BCKUP
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_CORRUPT_BCKUP", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_FAIL_SNAP_OFF
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_FAIL_SNAP_OFF", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_FAILED
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_FAILED", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_LOG_ON
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_LOG_ON", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_OFFLINE_PSA
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_OFFLINE_PSA", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_OFFLINE_PSA_END
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_OFFLINE_PSA_END", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_ROLLBK
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_ROLLBK", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_SNAP_OFF_PSA
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_SNAP_OFF_PSA", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_VOL_ON
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_VOL_ON", resourceCulture ); }
    }

    internal static string MSG_ERR_REST_VOL_ON_END
    {
      get { return ResourceManager.GetString( "MSG_ERR_REST_VOL_ON_END", resourceCulture ); }
    }

    internal static string MSG_ERR_RESTORE_DB
    {
      get { return ResourceManager.GetString( "MSG_ERR_RESTORE_DB", resourceCulture ); }
    }

    internal static string MSG_ERR_RESTORE_DB_COPY
    {
      get { return ResourceManager.GetString( "MSG_ERR_RESTORE_DB_COPY", resourceCulture ); }
    }

    internal static string MSG_ERR_SAVE_BCKP_DOC
    {
      get { return ResourceManager.GetString( "MSG_ERR_SAVE_BCKP_DOC", resourceCulture ); }
    }

    internal static string MSG_ERR_SAVE_SCHED
    {
      get { return ResourceManager.GetString( "MSG_ERR_SAVE_SCHED", resourceCulture ); }
    }

    internal static string MSG_ERR_SAVE_SETTING
    {
      get { return ResourceManager.GetString( "MSG_ERR_SAVE_SETTING", resourceCulture ); }
    }

    internal static string MSG_ERR_SCHED_NA_RUN
    {
      get { return ResourceManager.GetString( "MSG_ERR_SCHED_NA_RUN", resourceCulture ); }
    }

    internal static string MSG_ERR_SELECT_ORIG_VOL
    {
      get { return ResourceManager.GetString( "MSG_ERR_SELECT_ORIG_VOL", resourceCulture ); }
    }

    internal static string MSG_ERR_SNAP_UNMOUNT
    {
      get { return ResourceManager.GetString( "MSG_ERR_SNAP_UNMOUNT", resourceCulture ); }
    }

    internal static string MSG_ERR_SQL_NOT_FND
    {
      get { return ResourceManager.GetString( "MSG_ERR_SQL_NOT_FND", resourceCulture ); }
    }

    internal static string MSG_ERR_SQL_WRTR
    {
      get { return ResourceManager.GetString( "MSG_ERR_SQL_WRTR", resourceCulture ); }
    }

    internal static string MSG_ERR_UNKNOWN_COMPONENT
    {
      get { return ResourceManager.GetString( "MSG_ERR_UNKNOWN_COMPONENT", resourceCulture ); }
    }

    internal static string MSG_ERR_UNMOUNT_LOG_OFF_LEG
    {
      get { return ResourceManager.GetString( "MSG_ERR_UNMOUNT_LOG_OFF_LEG", resourceCulture ); }
    }

    internal static string MSG_ERR_UNMOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_ERR_UNMOUNT_REPLICA", resourceCulture ); }
    }

    internal static string MSG_ERR_UNMOUNT_VOL
    {
      get { return ResourceManager.GetString( "MSG_ERR_UNMOUNT_VOL", resourceCulture ); }
    }

    internal static string MSG_ERR_USE_PROP_WINDOW_CHG_LOCATION
    {
      get { return ResourceManager.GetString( "MSG_ERR_USE_PROP_WINDOW_CHG_LOCATION", resourceCulture ); }
    }

    internal static string MSG_ERR_VOL_IN_USE
    {
      get { return ResourceManager.GetString( "MSG_ERR_VOL_IN_USE", resourceCulture ); }
    }

    internal static string MSG_ERR_VOL_LIST
    {
      get { return ResourceManager.GetString( "MSG_ERR_VOL_LIST", resourceCulture ); }
    }

    internal static string MSG_ERR_VOL_UNUSUABLE
    {
      get { return ResourceManager.GetString( "MSG_ERR_VOL_UNUSUABLE", resourceCulture ); }
    }

    internal static string MSG_ERR_WIZ_CHECK
    {
      get { return ResourceManager.GetString( "MSG_ERR_WIZ_CHECK", resourceCulture ); }
    }

    internal static string MSG_ERROR
    {
      get { return ResourceManager.GetString( "MSG_ERROR", resourceCulture ); }
    }

    internal static string MSG_FAILED_TO_LOAD_COLLECTION
    {
      get { return ResourceManager.GetString( "MSG_FAILED_TO_LOAD_COLLECTION", resourceCulture ); }
    }

    internal static string MSG_GLOBAL_SNAP_ACCESS
    {
      get { return ResourceManager.GetString( "MSG_GLOBAL_SNAP_ACCESS", resourceCulture ); }
    }

    internal static string MSG_IMPORT_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_IMPORT_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_IMPORT_COPY_SET_SUCC
    {
      get { return ResourceManager.GetString( "MSG_IMPORT_COPY_SET_SUCC", resourceCulture ); }
    }

    internal static string MSG_IMPORT_WARNING
    {
      get { return ResourceManager.GetString( "MSG_IMPORT_WARNING", resourceCulture ); }
    }

    internal static string MSG_IMPORTANT_INFO
    {
      get { return ResourceManager.GetString( "MSG_IMPORTANT_INFO", resourceCulture ); }
    }

    internal static string MSG_IMPORTING_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_IMPORTING_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_INSTALL_SQL_WRITER
    {
      get { return ResourceManager.GetString( "MSG_INSTALL_SQL_WRITER", resourceCulture ); }
    }

    internal static string MSG_KEEP_COUNT_INFO
    {
      get { return ResourceManager.GetString( "MSG_KEEP_COUNT_INFO", resourceCulture ); }
    }

    internal static string MSG_LOG_OFF_ISCSI_VOL
    {
      get { return ResourceManager.GetString( "MSG_LOG_OFF_ISCSI_VOL", resourceCulture ); }
    }

    internal static string MSG_MAKE_SURE_DB_IS_LOCAL
    {
      get { return ResourceManager.GetString( "MSG_MAKE_SURE_DB_IS_LOCAL", resourceCulture ); }
    }

    internal static string MSG_MAKING_WRITABLE
    {
      get { return ResourceManager.GetString( "MSG_MAKING_WRITABLE", resourceCulture ); }
    }

    internal static string MSG_MGMT_ACCESS
    {
      get { return ResourceManager.GetString( "MSG_MGMT_ACCESS", resourceCulture ); }
    }

    internal static string MSG_MISSING_COMP
    {
      get { return ResourceManager.GetString( "MSG_MISSING_COMP", resourceCulture ); }
    }

    internal static string MSG_MISSING_COMP_END
    {
      get { return ResourceManager.GetString( "MSG_MISSING_COMP_END", resourceCulture ); }
    }

    internal static string MSG_MISSING_EMAIL_RECEIPIENTS
    {
      get { return ResourceManager.GetString( "MSG_MISSING_EMAIL_RECEIPIENTS", resourceCulture ); }
    }

    internal static string MSG_MISSING_EMAIL_SENDER
    {
      get { return ResourceManager.GetString( "MSG_MISSING_EMAIL_SENDER", resourceCulture ); }
    }

    internal static string MSG_MISSING_EMAIL_SETTINGS
    {
      get { return ResourceManager.GetString( "MSG_MISSING_EMAIL_SETTINGS", resourceCulture ); }
    }

    internal static string MSG_MISSING_FAILURE_NOTIFY_SETTING
    {
      get { return ResourceManager.GetString( "MSG_MISSING_FAILURE_NOTIFY_SETTING", resourceCulture ); }
    }

    internal static string MSG_MISSING_SMTP_SERVER
    {
      get { return ResourceManager.GetString( "MSG_MISSING_SMTP_SERVER", resourceCulture ); }
    }

    internal static string MSG_MOUNT_NEW_VOL
    {
      get { return ResourceManager.GetString( "MSG_MOUNT_NEW_VOL", resourceCulture ); }
    }

    internal static string MSG_MOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_MOUNT_REPLICA", resourceCulture ); }
    }

    internal static string MSG_MOUNTING_SNAP_AS
    {
      get { return ResourceManager.GetString( "MSG_MOUNTING_SNAP_AS", resourceCulture ); }
    }

    internal static string MSG_NO_COPY_VOLS
    {
      get { return ResourceManager.GetString( "MSG_NO_COPY_VOLS", resourceCulture ); }
    }

    internal static string MSG_NO_DB_FILES_FOUND
    {
      get { return ResourceManager.GetString( "MSG_NO_DB_FILES_FOUND", resourceCulture ); }
    }

    internal static string MSG_NO_DRIVES_FOUND
    {
      get { return ResourceManager.GetString( "MSG_NO_DRIVES_FOUND", resourceCulture ); }
    }

    internal static string MSG_NO_VOL_TO_MOUNT
    {
      get { return ResourceManager.GetString( "MSG_NO_VOL_TO_MOUNT", resourceCulture ); }
    }

    internal static string MSG_NOT_ENOUGH_DRIVES
    {
      get { return ResourceManager.GetString( "MSG_NOT_ENOUGH_DRIVES", resourceCulture ); }
    }

    internal static string MSG_OLD_DOCS_IGNORED
    {
      get { return ResourceManager.GetString( "MSG_OLD_DOCS_IGNORED", resourceCulture ); }
    }

    internal static string MSG_OVERWRITE_IMPORT
    {
      get { return ResourceManager.GetString( "MSG_OVERWRITE_IMPORT", resourceCulture ); }
    }

    internal static string MSG_PREP_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_PREP_REPLICA", resourceCulture ); }
    }

    internal static string MSG_PROCESS_BCKP
    {
      get { return ResourceManager.GetString( "MSG_PROCESS_BCKP", resourceCulture ); }
    }

    internal static string MSG_PROCESS_BCKP_MID
    {
      get { return ResourceManager.GetString( "MSG_PROCESS_BCKP_MID", resourceCulture ); }
    }

    internal static string MSG_PROGRS_ADD_COMP
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_ADD_COMP", resourceCulture ); }
    }

    internal static string MSG_PROGRS_ADD_END
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_ADD_END", resourceCulture ); }
    }

    internal static string MSG_PROGRS_ADD_VOL
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_ADD_VOL", resourceCulture ); }
    }

    internal static string MSG_PROGRS_COMPLETE_OP
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_COMPLETE_OP", resourceCulture ); }
    }

    internal static string MSG_PROGRS_COPY_CREATED
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_COPY_CREATED", resourceCulture ); }
    }

    internal static string MSG_PROGRS_CREATE_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_CREATE_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_PROGRS_DETACH_COMP_BEG
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_DETACH_COMP_BEG", resourceCulture ); }
    }

    internal static string MSG_PROGRS_DETACH_COMP_END
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_DETACH_COMP_END", resourceCulture ); }
    }

    internal static string MSG_PROGRS_DISCOVR
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_DISCOVR", resourceCulture ); }
    }

    internal static string MSG_PROGRS_DOTS_END
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_DOTS_END", resourceCulture ); }
    }

    internal static string MSG_PROGRS_ERR_COPY
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_ERR_COPY", resourceCulture ); }
    }

    internal static string MSG_PROGRS_ERR_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_ERR_REPLICA", resourceCulture ); }
    }

    internal static string MSG_PROGRS_GET_WRTR_INFO
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_GET_WRTR_INFO", resourceCulture ); }
    }

    internal static string MSG_PROGRS_INIT_RESTORE
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_INIT_RESTORE", resourceCulture ); }
    }

    internal static string MSG_PROGRS_OFFLINE_ON_HOST
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_OFFLINE_ON_HOST", resourceCulture ); }
    }

    internal static string MSG_PROGRS_OFFLINE_ON_PSA
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_OFFLINE_ON_PSA", resourceCulture ); }
    }

    internal static string MSG_PROGRS_PNP_WAIT
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_PNP_WAIT", resourceCulture ); }
    }

    internal static string MSG_PROGRS_POP_COLL
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_POP_COLL", resourceCulture ); }
    }

    internal static string MSG_PROGRS_POP_COPY
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_POP_COPY", resourceCulture ); }
    }

    internal static string MSG_PROGRS_POP_SCHED
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_POP_SCHED", resourceCulture ); }
    }

    internal static string MSG_PROGRS_POP_SUPP
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_POP_SUPP", resourceCulture ); }
    }

    internal static string MSG_PROGRS_PREP_DB
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_PREP_DB", resourceCulture ); }
    }

    internal static string MSG_PROGRS_PREP_RESTORE
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_PREP_RESTORE", resourceCulture ); }
    }

    internal static string MSG_PROGRS_PREP_WRTR
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_PREP_WRTR", resourceCulture ); }
    }

    internal static string MSG_PROGRS_READ_WRTR_DEPN
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_READ_WRTR_DEPN", resourceCulture ); }
    }

    internal static string MSG_PROGRS_REPLICA_CREATED
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_REPLICA_CREATED", resourceCulture ); }
    }

    internal static string MSG_PROGRS_RESTORE_SNAP_PSA
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_RESTORE_SNAP_PSA", resourceCulture ); }
    }

    internal static string MSG_PROGRS_SAVE_BCKUP_DOC
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_SAVE_BCKUP_DOC", resourceCulture ); }
    }

    internal static string MSG_PROGRS_SET_SNAP_OFF_PSA
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_SET_SNAP_OFF_PSA", resourceCulture ); }
    }

    internal static string MSG_PROGRS_SET_VOL
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_SET_VOL", resourceCulture ); }
    }

    internal static string MSG_PROGRS_START_VDS
    {
      get { return ResourceManager.GetString( "MSG_PROGRS_START_VDS", resourceCulture ); }
    }

    internal static string MSG_PROMOTE_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_PROMOTE_REPLICA", resourceCulture ); }
    }

    internal static string MSG_READ_BCKP
    {
      get { return ResourceManager.GetString( "MSG_READ_BCKP", resourceCulture ); }
    }

    internal static string MSG_READ_BCKUP_DOC
    {
      get { return ResourceManager.GetString( "MSG_READ_BCKUP_DOC", resourceCulture ); }
    }

    internal static string MSG_READ_WRITE
    {
      get { return ResourceManager.GetString( "MSG_READ_WRITE", resourceCulture ); }
    }

    internal static string MSG_READ_WRITE_END
    {
      get { return ResourceManager.GetString( "MSG_READ_WRITE_END", resourceCulture ); }
    }

    internal static string MSG_REFRESH_1
    {
      get { return ResourceManager.GetString( "MSG_REFRESH_1", resourceCulture ); }
    }

    internal static string MSG_REFRESH_2
    {
      get { return ResourceManager.GetString( "MSG_REFRESH_2", resourceCulture ); }
    }

    internal static string MSG_REFRESH_3
    {
      get { return ResourceManager.GetString( "MSG_REFRESH_3", resourceCulture ); }
    }

    internal static string MSG_REFRESH_4
    {
      get { return ResourceManager.GetString( "MSG_REFRESH_4", resourceCulture ); }
    }

    internal static string MSG_REFRESH_5
    {
      get { return ResourceManager.GetString( "MSG_REFRESH_5", resourceCulture ); }
    }

    internal static string MSG_REFRESH_DB_MGMT_GUI
    {
      get { return ResourceManager.GetString( "MSG_REFRESH_DB_MGMT_GUI", resourceCulture ); }
    }

    internal static string MSG_REFRESHING_COPY_LIST
    {
      get { return ResourceManager.GetString( "MSG_REFRESHING_COPY_LIST", resourceCulture ); }
    }

    internal static string MSG_REGISTER_VOL
    {
      get { return ResourceManager.GetString( "MSG_REGISTER_VOL", resourceCulture ); }
    }

    internal static string MSG_REPLICA_IS_RECENT
    {
      get { return ResourceManager.GetString( "MSG_REPLICA_IS_RECENT", resourceCulture ); }
    }

    internal static string MSG_REST_COMPL_SUCC
    {
      get { return ResourceManager.GetString( "MSG_REST_COMPL_SUCC", resourceCulture ); }
    }

    internal static string MSG_REST_SNAP_PSA
    {
      get { return ResourceManager.GetString( "MSG_REST_SNAP_PSA", resourceCulture ); }
    }

    internal static string MSG_REST_SUCC_CUSTOM
    {
      get { return ResourceManager.GetString( "MSG_REST_SUCC_CUSTOM", resourceCulture ); }
    }

    internal static string MSG_RESTORE_DB_COPY
    {
      get { return ResourceManager.GetString( "MSG_RESTORE_DB_COPY", resourceCulture ); }
    }

    internal static string MSG_RESTORE_DB_COPY_SET
    {
      get { return ResourceManager.GetString( "MSG_RESTORE_DB_COPY_SET", resourceCulture ); }
    }

    internal static string MSG_RESTORE_NEW_DB_IMP
    {
      get { return ResourceManager.GetString( "MSG_RESTORE_NEW_DB_IMP", resourceCulture ); }
    }

    internal static string MSG_RESTORE_NEW_DB_WARNING
    {
      get { return ResourceManager.GetString( "MSG_RESTORE_NEW_DB_WARNING", resourceCulture ); }
    }

    internal static string MSG_RESTORING_DB_COPY
    {
      get { return ResourceManager.GetString( "MSG_RESTORING_DB_COPY", resourceCulture ); }
    }

    internal static string MSG_RESTORING_FILE
    {
      get { return ResourceManager.GetString( "MSG_RESTORING_FILE", resourceCulture ); }
    }

    internal static string MSG_RETRY_DETACH_DB
    {
      get { return ResourceManager.GetString( "MSG_RETRY_DETACH_DB", resourceCulture ); }
    }

    internal static string MSG_SELECT_DAY
    {
      get { return ResourceManager.GetString( "MSG_SELECT_DAY", resourceCulture ); }
    }

    internal static string MSG_SELECT_MONTH
    {
      get { return ResourceManager.GetString( "MSG_SELECT_MONTH", resourceCulture ); }
    }

    internal static string MSG_SELECT_NEW_DRIVES
    {
      get { return ResourceManager.GetString( "MSG_SELECT_NEW_DRIVES", resourceCulture ); }
    }

    internal static string MSG_SELECT_OPTION_DB
    {
      get { return ResourceManager.GetString( "MSG_SELECT_OPTION_DB", resourceCulture ); }
    }

    internal static string MSG_SELECT_VOL_LABEL
    {
      get { return ResourceManager.GetString( "MSG_SELECT_VOL_LABEL", resourceCulture ); }
    }

    internal static string MSG_SELECTIVE_RESTORE_DB1
    {
      get { return ResourceManager.GetString( "MSG_SELECTIVE_RESTORE_DB1", resourceCulture ); }
    }

    internal static string MSG_SET_ON_HOST_END
    {
      get { return ResourceManager.GetString( "MSG_SET_ON_HOST_END", resourceCulture ); }
    }

    internal static string MSG_SET_SNAP_OFF_PSA
    {
      get { return ResourceManager.GetString( "MSG_SET_SNAP_OFF_PSA", resourceCulture ); }
    }

    internal static string MSG_SET_SNAP_ON_PSA
    {
      get { return ResourceManager.GetString( "MSG_SET_SNAP_ON_PSA", resourceCulture ); }
    }

    internal static string MSG_SET_VOL_ON_HOST
    {
      get { return ResourceManager.GetString( "MSG_SET_VOL_ON_HOST", resourceCulture ); }
    }

    internal static string MSG_SET_VOL_ON_PSA
    {
      get { return ResourceManager.GetString( "MSG_SET_VOL_ON_PSA", resourceCulture ); }
    }

    internal static string MSG_SET_VOL_READ_ONLY
    {
      get { return ResourceManager.GetString( "MSG_SET_VOL_READ_ONLY", resourceCulture ); }
    }

    internal static string MSG_SET_VOL_READ_WRITE
    {
      get { return ResourceManager.GetString( "MSG_SET_VOL_READ_WRITE", resourceCulture ); }
    }

    internal static string MSG_SNAP_ACCESS
    {
      get { return ResourceManager.GetString( "MSG_SNAP_ACCESS", resourceCulture ); }
    }

    internal static string MSG_SNAP_UNMOUNT
    {
      get { return ResourceManager.GetString( "MSG_SNAP_UNMOUNT", resourceCulture ); }
    }

    internal static string MSG_SQL_2005_START_SERVICE
    {
      get { return ResourceManager.GetString( "MSG_SQL_2005_START_SERVICE", resourceCulture ); }
    }

    internal static string MSG_SQL_VSS_WRITER_NOT_FOUND
    {
      get { return ResourceManager.GetString( "MSG_SQL_VSS_WRITER_NOT_FOUND", resourceCulture ); }
    }

    internal static string MSG_START_SQL_SERVICE
    {
      get { return ResourceManager.GetString( "MSG_START_SQL_SERVICE", resourceCulture ); }
    }

    internal static string MSG_START_VERIFY
    {
      get { return ResourceManager.GetString( "MSG_START_VERIFY", resourceCulture ); }
    }

    internal static string MSG_TESTING_DB_CONNECTION
    {
      get { return ResourceManager.GetString( "MSG_TESTING_DB_CONNECTION", resourceCulture ); }
    }

    internal static string MSG_TOO_MANY_DRIVES
    {
      get { return ResourceManager.GetString( "MSG_TOO_MANY_DRIVES", resourceCulture ); }
    }

    internal static string MSG_UNKNOWN_COUNT
    {
      get { return ResourceManager.GetString( "MSG_UNKNOWN_COUNT", resourceCulture ); }
    }

    internal static string MSG_UNMOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "MSG_UNMOUNT_REPLICA", resourceCulture ); }
    }

    internal static string MSG_UNMOUNT_REPLICA_END
    {
      get { return ResourceManager.GetString( "MSG_UNMOUNT_REPLICA_END", resourceCulture ); }
    }

    internal static string MSG_UNMOUNT_VOL
    {
      get { return ResourceManager.GetString( "MSG_UNMOUNT_VOL", resourceCulture ); }
    }

    internal static string MSG_UPDATING_CHILDREN
    {
      get { return ResourceManager.GetString( "MSG_UPDATING_CHILDREN", resourceCulture ); }
    }

    internal static string MSG_VALIDATE_NO_BCKPS
    {
      get { return ResourceManager.GetString( "MSG_VALIDATE_NO_BCKPS", resourceCulture ); }
    }

    internal static string MSG_VDS_FAILED
    {
      get { return ResourceManager.GetString( "MSG_VDS_FAILED", resourceCulture ); }
    }

    internal static string MSG_VERIFY_BODY
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_BODY", resourceCulture ); }
    }

    internal static string MSG_VERIFY_COMP_SUCC
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_COMP_SUCC", resourceCulture ); }
    }

    internal static string MSG_VERIFY_ERR_UNREACH_RES
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_ERR_UNREACH_RES", resourceCulture ); }
    }

    internal static string MSG_VERIFY_ERR_UNREACH_STATUS
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_ERR_UNREACH_STATUS", resourceCulture ); }
    }

    internal static string MSG_VERIFY_INVALID_CHAP_RES
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_INVALID_CHAP_RES", resourceCulture ); }
    }

    internal static string MSG_VERIFY_INVALID_CHAP_STATUS
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_INVALID_CHAP_STATUS", resourceCulture ); }
    }

    internal static string MSG_VERIFY_NO_CONTROL_RES
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_NO_CONTROL_RES", resourceCulture ); }
    }

    internal static string MSG_VERIFY_NO_CONTROL_STATUS
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_NO_CONTROL_STATUS", resourceCulture ); }
    }

    internal static string MSG_VERIFY_NONE_FOUND
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_NONE_FOUND", resourceCulture ); }
    }

    internal static string MSG_VERIFY_SUCC
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_SUCC", resourceCulture ); }
    }

    internal static string MSG_VERIFY_SUCCESS_RES
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_SUCCESS_RES", resourceCulture ); }
    }

    internal static string MSG_VERIFY_SUCCESS_STATUS
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_SUCCESS_STATUS", resourceCulture ); }
    }

    internal static string MSG_VERIFY_UNKNOWN_RES
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_UNKNOWN_RES", resourceCulture ); }
    }

    internal static string MSG_VERIFY_UNKNOWN_STATUS
    {
      get { return ResourceManager.GetString( "MSG_VERIFY_UNKNOWN_STATUS", resourceCulture ); }
    }

    internal static string MSG_VOL_FAILED_TO_SURFACE_DUE_TO_PNP_DELAY
    {
      get { return ResourceManager.GetString( "MSG_VOL_FAILED_TO_SURFACE_DUE_TO_PNP_DELAY", resourceCulture ); }
    }

    internal static string MSG_VOL_IN_USE
    {
      get { return ResourceManager.GetString( "MSG_VOL_IN_USE", resourceCulture ); }
    }

    internal static string MSG_VOL_REFRESH
    {
      get { return ResourceManager.GetString( "MSG_VOL_REFRESH", resourceCulture ); }
    }

    internal static string MSG_VSS_VOL_LABEL_NOT_FOUND
    {
      get { return ResourceManager.GetString( "MSG_VSS_VOL_LABEL_NOT_FOUND", resourceCulture ); }
    }

    internal static string MSG_WARN_COLL_INVALID_CHAR
    {
      get { return ResourceManager.GetString( "MSG_WARN_COLL_INVALID_CHAR", resourceCulture ); }
    }

    internal static string MSG_WARN_COLL_NAME_EXIST
    {
      get { return ResourceManager.GetString( "MSG_WARN_COLL_NAME_EXIST", resourceCulture ); }
    }

    internal static string MSG_WARN_DURATION
    {
      get { return ResourceManager.GetString( "MSG_WARN_DURATION", resourceCulture ); }
    }

    internal static string MSG_WARN_EMAIL_FROM
    {
      get { return ResourceManager.GetString( "MSG_WARN_EMAIL_FROM", resourceCulture ); }
    }

    internal static string MSG_WARN_EMAIL_SMTP
    {
      get { return ResourceManager.GetString( "MSG_WARN_EMAIL_SMTP", resourceCulture ); }
    }

    internal static string MSG_WARN_EMAIL_TO
    {
      get { return ResourceManager.GetString( "MSG_WARN_EMAIL_TO", resourceCulture ); }
    }

    internal static string MSG_WARN_END_DATE
    {
      get { return ResourceManager.GetString( "MSG_WARN_END_DATE", resourceCulture ); }
    }

    internal static string MSG_WARN_HOST_VOL
    {
      get { return ResourceManager.GetString( "MSG_WARN_HOST_VOL", resourceCulture ); }
    }

    internal static string MSG_WARN_HOST_VOL_END
    {
      get { return ResourceManager.GetString( "MSG_WARN_HOST_VOL_END", resourceCulture ); }
    }

    internal static string MSG_WARN_MSNG_COMP
    {
      get { return ResourceManager.GetString( "MSG_WARN_MSNG_COMP", resourceCulture ); }
    }

    internal static string MSG_WARN_MSNG_COMP_END
    {
      get { return ResourceManager.GetString( "MSG_WARN_MSNG_COMP_END", resourceCulture ); }
    }

    internal static string MSG_WARN_NOT_FND_ON_SYS
    {
      get { return ResourceManager.GetString( "MSG_WARN_NOT_FND_ON_SYS", resourceCulture ); }
    }

    internal static string MSG_WARN_PART_IMPORT
    {
      get { return ResourceManager.GetString( "MSG_WARN_PART_IMPORT", resourceCulture ); }
    }

    internal static string MSG_WARN_REPEAT
    {
      get { return ResourceManager.GetString( "MSG_WARN_REPEAT", resourceCulture ); }
    }

    internal static string MSG_WARN_SYS_COMP
    {
      get { return ResourceManager.GetString( "MSG_WARN_SYS_COMP", resourceCulture ); }
    }

    internal static string MSG_WARN_SYS_COMP_END
    {
      get { return ResourceManager.GetString( "MSG_WARN_SYS_COMP_END", resourceCulture ); }
    }

    internal static string MSG_WARNING
    {
      get { return ResourceManager.GetString( "MSG_WARNING", resourceCulture ); }
    }

    internal static string MSG_WIZ_RESTORE_DB_COPY
    {
      get { return ResourceManager.GetString( "MSG_WIZ_RESTORE_DB_COPY", resourceCulture ); }
    }

    internal static string NEW_LINE
    {
      get { return ResourceManager.GetString( "NEW_LINE", resourceCulture ); }
    }

    internal static string NODE_BROKEN
    {
      get { return ResourceManager.GetString( "NODE_BROKEN", resourceCulture ); }
    }

    internal static string NODE_UNKNOWN
    {
      get { return ResourceManager.GetString( "NODE_UNKNOWN", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_COPY
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_COPY", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_DIFF
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_DIFF", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_FULL
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_FULL", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_INCR
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_INCR", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_LOG
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_LOG", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_OTHER
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_OTHER", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_UNDEF
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_UNDEF", resourceCulture ); }
    }

    internal static string PARAM_BCKP_TYPE_UNKNOWN
    {
      get { return ResourceManager.GetString( "PARAM_BCKP_TYPE_UNKNOWN", resourceCulture ); }
    }

    internal static string PARAM_BOOT_STATE
    {
      get { return ResourceManager.GetString( "PARAM_BOOT_STATE", resourceCulture ); }
    }

    internal static string PARAM_COPY_MECH
    {
      get { return ResourceManager.GetString( "PARAM_COPY_MECH", resourceCulture ); }
    }

    internal static string PARAM_COPY_PRVD
    {
      get { return ResourceManager.GetString( "PARAM_COPY_PRVD", resourceCulture ); }
    }

    internal static string PARAM_COPY_TYPE
    {
      get { return ResourceManager.GetString( "PARAM_COPY_TYPE", resourceCulture ); }
    }

    internal static string PARAM_LAST_VALID_NA
    {
      get { return ResourceManager.GetString( "PARAM_LAST_VALID_NA", resourceCulture ); }
    }

    internal static string PARAM_METADATA
    {
      get { return ResourceManager.GetString( "PARAM_METADATA", resourceCulture ); }
    }

    internal static string PARAM_PART_FILE_SUP
    {
      get { return ResourceManager.GetString( "PARAM_PART_FILE_SUP", resourceCulture ); }
    }

    internal static string PARAM_PROPERTIES
    {
      get { return ResourceManager.GetString( "PARAM_PROPERTIES", resourceCulture ); }
    }

    internal static string PARAM_REPLICA_STATUS_CREATNG
    {
      get { return ResourceManager.GetString( "PARAM_REPLICA_STATUS_CREATNG", resourceCulture ); }
    }

    internal static string PARAM_REPLICA_STATUS_DELETED
    {
      get { return ResourceManager.GetString( "PARAM_REPLICA_STATUS_DELETED", resourceCulture ); }
    }

    internal static string PARAM_REPLICA_STATUS_INVALID
    {
      get { return ResourceManager.GetString( "PARAM_REPLICA_STATUS_INVALID", resourceCulture ); }
    }

    internal static string PARAM_REPLICA_STATUS_OTHER
    {
      get { return ResourceManager.GetString( "PARAM_REPLICA_STATUS_OTHER", resourceCulture ); }
    }

    internal static string PARAM_REPLICA_STATUS_PROMOTD
    {
      get { return ResourceManager.GetString( "PARAM_REPLICA_STATUS_PROMOTD", resourceCulture ); }
    }

    internal static string PARAM_REPLICA_STATUS_UNKNOWN
    {
      get { return ResourceManager.GetString( "PARAM_REPLICA_STATUS_UNKNOWN", resourceCulture ); }
    }

    internal static string PARAM_REPLICA_STATUS_VALID
    {
      get { return ResourceManager.GetString( "PARAM_REPLICA_STATUS_VALID", resourceCulture ); }
    }

    internal static string PARAM_REPLICATED_VOLUME_IN_PROGRESS
    {
      get { return ResourceManager.GetString( "PARAM_REPLICATED_VOLUME_IN_PROGRESS", resourceCulture ); }
    }

    internal static string PARAM_REPLICATED_VOLUME_NOT_FAST_FAILBACK
    {
      get { return ResourceManager.GetString( "PARAM_REPLICATED_VOLUME_NOT_FAST_FAILBACK", resourceCulture ); }
    }

    internal static string PARAM_REPLICATED_VOLUME_PARTNER_UNAVAILABLE
    {
      get { return ResourceManager.GetString( "PARAM_REPLICATED_VOLUME_PARTNER_UNAVAILABLE", resourceCulture ); }
    }

    internal static string PARAM_REPLICATION_NOT_CONFIGURED
    {
      get { return ResourceManager.GetString( "PARAM_REPLICATION_NOT_CONFIGURED", resourceCulture ); }
    }

    internal static string PARAM_ROLLBACK_AUTO
    {
      get { return ResourceManager.GetString( "PARAM_ROLLBACK_AUTO", resourceCulture ); }
    }

    internal static string PARAM_SCHED_COMPLETE
    {
      get { return ResourceManager.GetString( "PARAM_SCHED_COMPLETE", resourceCulture ); }
    }

    internal static string PARAM_SCHED_FAIL
    {
      get { return ResourceManager.GetString( "PARAM_SCHED_FAIL", resourceCulture ); }
    }

    internal static string PARAM_SCHED_NOT_START
    {
      get { return ResourceManager.GetString( "PARAM_SCHED_NOT_START", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_AUTO
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_AUTO", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_CLONE
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_CLONE", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_DIFF
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_DIFF", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_PERS
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_PERS", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_REPLICA
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_REPLICA", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_TRANS
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_TRANS", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_UNDEF
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_UNDEF", resourceCulture ); }
    }

    internal static string PARAM_SHADOW_TYPE_UNKNOWN
    {
      get { return ResourceManager.GetString( "PARAM_SHADOW_TYPE_UNKNOWN", resourceCulture ); }
    }

    internal static string PARAM_SHW_ERR_ERR
    {
      get { return ResourceManager.GetString( "PARAM_SHW_ERR_ERR", resourceCulture ); }
    }

    internal static string PARAM_SHW_ERR_SRC
    {
      get { return ResourceManager.GetString( "PARAM_SHW_ERR_SRC", resourceCulture ); }
    }

    internal static string PARAM_SUSPEND_WRTR
    {
      get { return ResourceManager.GetString( "PARAM_SUSPEND_WRTR", resourceCulture ); }
    }

    internal static string PARAM_VIEW_CUSTOM
    {
      get { return ResourceManager.GetString( "PARAM_VIEW_CUSTOM", resourceCulture ); }
    }

    internal static string PARAM_VIEW_PREDEF
    {
      get { return ResourceManager.GetString( "PARAM_VIEW_PREDEF", resourceCulture ); }
    }

    internal static string TITLE_ADV_TASK_SETTING
    {
      get { return ResourceManager.GetString( "TITLE_ADV_TASK_SETTING", resourceCulture ); }
    }

    internal static string TITLE_APPLICATION
    {
      get { return ResourceManager.GetString( "TITLE_APPLICATION", resourceCulture ); }
    }

    internal static string TITLE_APPLICATION_REFRESH
    {
      get { return ResourceManager.GetString( "TITLE_APPLICATION_REFRESH", resourceCulture ); }
    }

    internal static string TITLE_BACKP_FILTER
    {
      get { return ResourceManager.GetString( "TITLE_BACKP_FILTER", resourceCulture ); }
    }

    internal static string TITLE_BREAK_COPY
    {
      get { return ResourceManager.GetString( "TITLE_BREAK_COPY", resourceCulture ); }
    }

    internal static string TITLE_BREAK_COPY_SET
    {
      get { return ResourceManager.GetString( "TITLE_BREAK_COPY_SET", resourceCulture ); }
    }

    internal static string TITLE_BREAKING_COPY_SET
    {
      get { return ResourceManager.GetString( "TITLE_BREAKING_COPY_SET", resourceCulture ); }
    }

    internal static string TITLE_CHAP_CRED
    {
      get { return ResourceManager.GetString( "TITLE_CHAP_CRED", resourceCulture ); }
    }

    internal static string TITLE_CHAP_PASSWORD
    {
      get { return ResourceManager.GetString( "TITLE_CHAP_PASSWORD", resourceCulture ); }
    }

    internal static string TITLE_COLLECT
    {
      get { return ResourceManager.GetString( "TITLE_COLLECT", resourceCulture ); }
    }

    internal static string TITLE_COLLECT_TYPE
    {
      get { return ResourceManager.GetString( "TITLE_COLLECT_TYPE", resourceCulture ); }
    }

    internal static string TITLE_COMP
    {
      get { return ResourceManager.GetString( "TITLE_COMP", resourceCulture ); }
    }

    internal static string TITLE_CONNECTING
    {
      get { return ResourceManager.GetString( "TITLE_CONNECTING", resourceCulture ); }
    }

    internal static string TITLE_COPY_LIST
    {
      get { return ResourceManager.GetString( "TITLE_COPY_LIST", resourceCulture ); }
    }

    internal static string TITLE_COPY_OPTNS
    {
      get { return ResourceManager.GetString( "TITLE_COPY_OPTNS", resourceCulture ); }
    }

    internal static string TITLE_COPY_PROVIDERS
    {
      get { return ResourceManager.GetString( "TITLE_COPY_PROVIDERS", resourceCulture ); }
    }

    internal static string TITLE_CREATE_CHILD_NODE
    {
      get { return ResourceManager.GetString( "TITLE_CREATE_CHILD_NODE", resourceCulture ); }
    }

    internal static string TITLE_CREATE_COLL
    {
      get { return ResourceManager.GetString( "TITLE_CREATE_COLL", resourceCulture ); }
    }

    internal static string TITLE_CREATE_REPLICA
    {
      get { return ResourceManager.GetString( "TITLE_CREATE_REPLICA", resourceCulture ); }
    }

    internal static string TITLE_CS_NAME
    {
      get { return ResourceManager.GetString( "TITLE_CS_NAME", resourceCulture ); }
    }

    internal static string TITLE_DAILY_SETTINGS
    {
      get { return ResourceManager.GetString( "TITLE_DAILY_SETTINGS", resourceCulture ); }
    }

    internal static string TITLE_DATA_INVALID
    {
      get { return ResourceManager.GetString( "TITLE_DATA_INVALID", resourceCulture ); }
    }

    internal static string TITLE_DB_RESTORE_SUCCESS
    {
      get { return ResourceManager.GetString( "TITLE_DB_RESTORE_SUCCESS", resourceCulture ); }
    }

    internal static string TITLE_DEL_ALL_CRED
    {
      get { return ResourceManager.GetString( "TITLE_DEL_ALL_CRED", resourceCulture ); }
    }

    internal static string TITLE_DEL_COPIES
    {
      get { return ResourceManager.GetString( "TITLE_DEL_COPIES", resourceCulture ); }
    }

    internal static string TITLE_DEL_SCHED
    {
      get { return ResourceManager.GetString( "TITLE_DEL_SCHED", resourceCulture ); }
    }

    internal static string TITLE_DEL_SHADOWS
    {
      get { return ResourceManager.GetString( "TITLE_DEL_SHADOWS", resourceCulture ); }
    }

    internal static string TITLE_DEL_UNKNOWN_COPY
    {
      get { return ResourceManager.GetString( "TITLE_DEL_UNKNOWN_COPY", resourceCulture ); }
    }

    internal static string TITLE_DELETING_COPY_SET
    {
      get { return ResourceManager.GetString( "TITLE_DELETING_COPY_SET", resourceCulture ); }
    }

    internal static string TITLE_DEMOTING_REPLICA
    {
      get { return ResourceManager.GetString( "TITLE_DEMOTING_REPLICA", resourceCulture ); }
    }

    internal static string TITLE_DETACH_DB
    {
      get { return ResourceManager.GetString( "TITLE_DETACH_DB", resourceCulture ); }
    }

    internal static string TITLE_DIAG_UNMOUNT_LOGOFF
    {
      get { return ResourceManager.GetString( "TITLE_DIAG_UNMOUNT_LOGOFF", resourceCulture ); }
    }

    internal static string TITLE_DISPLAY_NAME
    {
      get { return ResourceManager.GetString( "TITLE_DISPLAY_NAME", resourceCulture ); }
    }

    internal static string TITLE_EMAIL_SENT
    {
      get { return ResourceManager.GetString( "TITLE_EMAIL_SENT", resourceCulture ); }
    }

    internal static string TITLE_ERR_EMAIL_SENT
    {
      get { return ResourceManager.GetString( "TITLE_ERR_EMAIL_SENT", resourceCulture ); }
    }

    internal static string TITLE_ERR_INVALID_ATTACH
    {
      get { return ResourceManager.GetString( "TITLE_ERR_INVALID_ATTACH", resourceCulture ); }
    }

    internal static string TITLE_ERR_LOGOFF
    {
      get { return ResourceManager.GetString( "TITLE_ERR_LOGOFF", resourceCulture ); }
    }

    internal static string TITLE_GLOBAL_SNAP_ACCESS
    {
      get { return ResourceManager.GetString( "TITLE_GLOBAL_SNAP_ACCESS", resourceCulture ); }
    }

    internal static string TITLE_IMPORT_COPY_DETECTED
    {
      get { return ResourceManager.GetString( "TITLE_IMPORT_COPY_DETECTED", resourceCulture ); }
    }

    internal static string TITLE_IMPORT_COPY_SET
    {
      get { return ResourceManager.GetString( "TITLE_IMPORT_COPY_SET", resourceCulture ); }
    }

    internal static string TITLE_IMPORT_WARNING
    {
      get { return ResourceManager.GetString( "TITLE_IMPORT_WARNING", resourceCulture ); }
    }

    internal static string TITLE_IMPORTING_COPY_SET
    {
      get { return ResourceManager.GetString( "TITLE_IMPORTING_COPY_SET", resourceCulture ); }
    }

    internal static string TITLE_MGMT_ACCESS_CREDS
    {
      get { return ResourceManager.GetString( "TITLE_MGMT_ACCESS_CREDS", resourceCulture ); }
    }

    internal static string TITLE_MISSING_EMAIL_SETTINGS
    {
      get { return ResourceManager.GetString( "TITLE_MISSING_EMAIL_SETTINGS", resourceCulture ); }
    }

    internal static string TITLE_MOD_COLL
    {
      get { return ResourceManager.GetString( "TITLE_MOD_COLL", resourceCulture ); }
    }

    internal static string TITLE_MOUNT_AS
    {
      get { return ResourceManager.GetString( "TITLE_MOUNT_AS", resourceCulture ); }
    }

    internal static string TITLE_MOUNT_COPY
    {
      get { return ResourceManager.GetString( "TITLE_MOUNT_COPY", resourceCulture ); }
    }

    internal static string TITLE_MOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "TITLE_MOUNT_REPLICA", resourceCulture ); }
    }

    internal static string TITLE_MOUNTING_COPY
    {
      get { return ResourceManager.GetString( "TITLE_MOUNTING_COPY", resourceCulture ); }
    }

    internal static string TITLE_OPTION_BACKUP_PROP
    {
      get { return ResourceManager.GetString( "TITLE_OPTION_BACKUP_PROP", resourceCulture ); }
    }

    internal static string TITLE_OPTION_CHAP_PROP
    {
      get { return ResourceManager.GetString( "TITLE_OPTION_CHAP_PROP", resourceCulture ); }
    }

    internal static string TITLE_OPTION_GENRL_PROP
    {
      get { return ResourceManager.GetString( "TITLE_OPTION_GENRL_PROP", resourceCulture ); }
    }

    internal static string TITLE_OPTION_NOTF_PROP
    {
      get { return ResourceManager.GetString( "TITLE_OPTION_NOTF_PROP", resourceCulture ); }
    }

    internal static string TITLE_OPTION_PROV_PROP
    {
      get { return ResourceManager.GetString( "TITLE_OPTION_PROV_PROP", resourceCulture ); }
    }

    internal static string TITLE_OPTION_VDS_PROP
    {
      get { return ResourceManager.GetString( "TITLE_OPTION_VDS_PROP", resourceCulture ); }
    }

    internal static string TITLE_OPTIONS_DIRS
    {
      get { return ResourceManager.GetString( "TITLE_OPTIONS_DIRS", resourceCulture ); }
    }

    internal static string TITLE_PAGE_COLL_NAME
    {
      get { return ResourceManager.GetString( "TITLE_PAGE_COLL_NAME", resourceCulture ); }
    }

    internal static string TITLE_PAGE_COPY_OPTION
    {
      get { return ResourceManager.GetString( "TITLE_PAGE_COPY_OPTION", resourceCulture ); }
    }

    internal static string TITLE_PAGE_REST_ALL_DB
    {
      get { return ResourceManager.GetString( "TITLE_PAGE_REST_ALL_DB", resourceCulture ); }
    }

    internal static string TITLE_PAGE_REST_DB
    {
      get { return ResourceManager.GetString( "TITLE_PAGE_REST_DB", resourceCulture ); }
    }

    internal static string TITLE_PAGE_VERIFY_COPY
    {
      get { return ResourceManager.GetString( "TITLE_PAGE_VERIFY_COPY", resourceCulture ); }
    }

    internal static string TITLE_PAGE_VOL_MAPPING
    {
      get { return ResourceManager.GetString( "TITLE_PAGE_VOL_MAPPING", resourceCulture ); }
    }

    internal static string TITLE_PROGRS_DETACH_DB
    {
      get { return ResourceManager.GetString( "TITLE_PROGRS_DETACH_DB", resourceCulture ); }
    }

    internal static string TITLE_PROP_PAGE
    {
      get { return ResourceManager.GetString( "TITLE_PROP_PAGE", resourceCulture ); }
    }

    internal static string TITLE_RESTORE_NEW_DB
    {
      get { return ResourceManager.GetString( "TITLE_RESTORE_NEW_DB", resourceCulture ); }
    }

    internal static string TITLE_SAVE_BCKP_DOC
    {
      get { return ResourceManager.GetString( "TITLE_SAVE_BCKP_DOC", resourceCulture ); }
    }

    internal static string TITLE_SCHED_NAME
    {
      get { return ResourceManager.GetString( "TITLE_SCHED_NAME", resourceCulture ); }
    }

    internal static string TITLE_SEL_NEW_VOL_LABLES
    {
      get { return ResourceManager.GetString( "TITLE_SEL_NEW_VOL_LABLES", resourceCulture ); }
    }

    internal static string TITLE_SELECT_BCKP_DOC
    {
      get { return ResourceManager.GetString( "TITLE_SELECT_BCKP_DOC", resourceCulture ); }
    }

    internal static string TITLE_SELECT_VOL_LABEL
    {
      get { return ResourceManager.GetString( "TITLE_SELECT_VOL_LABEL", resourceCulture ); }
    }

    internal static string TITLE_SET_VOL_READ_ONLY
    {
      get { return ResourceManager.GetString( "TITLE_SET_VOL_READ_ONLY", resourceCulture ); }
    }

    internal static string TITLE_SET_VOL_READ_WRITE
    {
      get { return ResourceManager.GetString( "TITLE_SET_VOL_READ_WRITE", resourceCulture ); }
    }

    internal static string TITLE_SNAP_ACCESS_CREDS
    {
      get { return ResourceManager.GetString( "TITLE_SNAP_ACCESS_CREDS", resourceCulture ); }
    }

    internal static string TITLE_SNAP_UNMOUNT
    {
      get { return ResourceManager.GetString( "TITLE_SNAP_UNMOUNT", resourceCulture ); }
    }

    internal static string TITLE_SQL_2000
    {
      get { return ResourceManager.GetString( "TITLE_SQL_2000", resourceCulture ); }
    }

    internal static string TITLE_SQL_SERVER_NOT_RUNNING
    {
      get { return ResourceManager.GetString( "TITLE_SQL_SERVER_NOT_RUNNING", resourceCulture ); }
    }

    internal static string TITLE_TASK_FREQNCY
    {
      get { return ResourceManager.GetString( "TITLE_TASK_FREQNCY", resourceCulture ); }
    }

    internal static string TITLE_TASK_MONTHLY
    {
      get { return ResourceManager.GetString( "TITLE_TASK_MONTHLY", resourceCulture ); }
    }

    internal static string TITLE_TASK_WEEKLY
    {
      get { return ResourceManager.GetString( "TITLE_TASK_WEEKLY", resourceCulture ); }
    }

    internal static string TITLE_UNMOUNT_LOGOFF
    {
      get { return ResourceManager.GetString( "TITLE_UNMOUNT_LOGOFF", resourceCulture ); }
    }

    internal static string TITLE_UNMOUNT_REPLICA
    {
      get { return ResourceManager.GetString( "TITLE_UNMOUNT_REPLICA", resourceCulture ); }
    }

    internal static string TITLE_UNMOUNT_VOL
    {
      get { return ResourceManager.GetString( "TITLE_UNMOUNT_VOL", resourceCulture ); }
    }

    internal static string TITLE_VDS_DISP_NAME
    {
      get { return ResourceManager.GetString( "TITLE_VDS_DISP_NAME", resourceCulture ); }
    }

    internal static string TITLE_VERIFY_BCKP
    {
      get { return ResourceManager.GetString( "TITLE_VERIFY_BCKP", resourceCulture ); }
    }

    internal static string TITLE_VERIFY_NONE_FOUND
    {
      get { return ResourceManager.GetString( "TITLE_VERIFY_NONE_FOUND", resourceCulture ); }
    }

    internal static string TITLE_VIEW_ACTIONS
    {
      get { return ResourceManager.GetString( "TITLE_VIEW_ACTIONS", resourceCulture ); }
    }

    internal static string TITLE_VOL_LIST
    {
      get { return ResourceManager.GetString( "TITLE_VOL_LIST", resourceCulture ); }
    }

    internal static string TITLE_WIZ_CREATE_COPY
    {
      get { return ResourceManager.GetString( "TITLE_WIZ_CREATE_COPY", resourceCulture ); }
    }

    internal static string TITLE_WIZ_CREATING_COPY
    {
      get { return ResourceManager.GetString( "TITLE_WIZ_CREATING_COPY", resourceCulture ); }
    }

    internal static string TITLE_WIZ_CREATING_REPLICA
    {
      get { return ResourceManager.GetString( "TITLE_WIZ_CREATING_REPLICA", resourceCulture ); }
    }

    internal static string TITLE_WRITER_LIST_NAME
    {
      get { return ResourceManager.GetString( "TITLE_WRITER_LIST_NAME", resourceCulture ); }
    }

    internal static string WARN_TASK_INVALID_CHAR
    {
      get { return ResourceManager.GetString( "WARN_TASK_INVALID_CHAR", resourceCulture ); }
    }

    internal static string WARN_TASK_MAX_LENGTH
    {
      get { return ResourceManager.GetString( "WARN_TASK_MAX_LENGTH", resourceCulture ); }
    }

    internal static string WARN_TASK_NAME_IN_USE
    {
      get { return ResourceManager.GetString( "WARN_TASK_NAME_IN_USE", resourceCulture ); }
    }

    internal static string WARN_TASK_NO_SPACE
    {
      get { return ResourceManager.GetString( "WARN_TASK_NO_SPACE", resourceCulture ); }
    }

    internal static string WARN_TASK_NOT_SUPP
    {
      get { return ResourceManager.GetString( "WARN_TASK_NOT_SUPP", resourceCulture ); }
    }

    #endregion Properties
  }
}
