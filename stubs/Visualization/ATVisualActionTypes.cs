// Stand-in for the Atlas server: the kinds of visual actions.
namespace CALBEREL.Atlas.Visualization
{
    public enum ATVisualActionTypes
    {
        Standard = 0, Custom, Generic, Property, Properties, New, NewObject, Delete, Remove, Update, Copy, Duplicate,
        Group, Container, ResourceEnumeration, Refresh, Start, Reset, UserReset, PasswordReset, PinReset, Settings, Service, System,
        Stats, Graph, Federation, Interlock, LogDataChange, EditObject, ConfigTemplateToken,
        TypeRequest, TypeView, TypeModify, TypeModifyAdministration, TypeContainerAction,
        IdParameter, IdPropertiesBool, IdInvokeSlave, IdInvokeLicenseOlive, IdInvokeLicenseAddPackage,
        ActionMarker, CreationMarker, DeleteMarker, catAction, catActionMove,
        flgGetParams, flgTestVoicemail, flgChangePhoneAccess, fldPhoto,
        VisualActionShow, VisualActionNew, VisualActionProperties, VisualActionRemoveMultiple,
        AdministratorNew, AdministratorProperties, AdministratorDelete, AdministratorLogDetails,
        ACTION_RETURN_NONE, ACTION_RETURN_OBJECT_BY_ID, ACTION_CONTAINER,
    }
}
