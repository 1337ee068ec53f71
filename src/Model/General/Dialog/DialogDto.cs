/*
 * Describes a dialog for the alert service: a title, a message, and button and icon types given as
 * string ids. PermissionService and PhoneDto set DialogIconTypeId to "5" and localize Title and
 * Message before passing the dialog in. Both leave DialogButtonTypeId unset.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.General.Dialog
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class DialogDto : BaseDto
    {
        private string _dialogButtonTypeId;
        public string DialogButtonTypeId
        {
            get => _dialogButtonTypeId;
            set => SetProperty(ref _dialogButtonTypeId, value);
        }
        private string _dialogIconTypeId;
        public string DialogIconTypeId
        {
            get => _dialogIconTypeId;
            set => SetProperty(ref _dialogIconTypeId, value);
        }

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }
    }

}
