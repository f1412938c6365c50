// Stand-in for the Atlas server: the visual framework's shared enums and action property names.
namespace CALBEREL.Atlas.Visualization
{
    public static class ATVisualServices
    {
        public const string SYS_VISUAL_ACTION_PROPERTY_DISPLAYSTYLE = "DisplayStyle";
        public const string SYS_VISUAL_ACTION_PROPERTY_CONFIRM_TEXT = "ConfirmText";

        public enum EnActionResult
        {
            OK = 0,
            Ok = OK,
            Error = 1,
            ERROR = Error,
            KO = Error,
        }

        public enum EnVisualInfo
        {
            NotSet = 0,
            Normal,
            Enabled = Normal,
            Editable = Normal,
            PropertyEditable = Normal,
            Visible = Normal,
            Disabled,
            Readonly,
            ReadOnly = Readonly,
            Read = Readonly,
            ReadOnlyNoModify,
            Hidden,
            VISUAL_HIDE = Hidden,
            ShowNone = Hidden,
            VISUAL_KEEP_OUT,
            ReadOnlyAndInvisible,
            LicenseInfo,
        }

        public enum EnDisplayStyle
        {
            None = 0,
            Normal,
            NORMAL = Normal,
            Standard = Normal,
            Dialog,
            DialogOkCancel,
            Wiz,
            Single,
            ListAndTree,
            Expand,
            Edit,
            Button,
            Modal,
            ExecuteOnly,
            Ajax,
            AlwaysShow,
        }
    }
}
