/*
 * Handles the verification-code step of registration. CheckAction sends the stored username and
 * the entered code to the validation endpoint. On success it saves the user with the returned
 * token and resets navigation to Home. ReSendAction repeats the registration request for the
 * stored phone number and shows a success dialog when the request completes.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using ZalriVo.DeviceCheck.Helpers;
using ZalriVo.DeviceCheck.Model;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Model.User;
using ZalriVo.DeviceCheck.Resources.Lang;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.SqLite;
using ZalriVo.DeviceCheck.Model.Entry;

namespace ZalriVo.DeviceCheck.ViewModels.Entry
{
    public class CodeViewModel : ViewModelBase
    {

        #region Properties


        private DelegateCommand _checkCommand;
        public DelegateCommand CheckCommand
        {
            get => _checkCommand;
            set => SetProperty(ref _checkCommand, value);
        }

        private DelegateCommand _reSendCommand;
        public DelegateCommand ReSendCommand
        {
            get => _reSendCommand;
            set => SetProperty(ref _reSendCommand, value);
        }
        #endregion

        #region Model Properties


        /// <summary>
        /// Holds the entered code. CheckAction sends the string form of this model as
        /// ValidationCode.
        /// </summary>
        private CodeDto _model;
        public CodeDto Model
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }
        #endregion



        public CodeViewModel(
           INavigationService navigationService,
           IDialogService dialogService,
           IAlertService alertService,
           IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService)
        {
            CheckCommand = new DelegateCommand(CheckAction);
            ReSendCommand = new DelegateCommand(ReSendAction);
            Model = new CodeDto();
        }

        async void CheckAction()
        {
            await Call<UserDto, UserDto>("v1/registration/validate", new UserDto { Username = AuthHelper.Auth.Username, ValidationCode = Model.ToString() }, null, async (result, pageResult) =>
            {
                // The token is saved before navigating, so it is already in the local database
                // when Home is shown.
                Database.User.Save(new UserDbEntity { PhoneNumber = AuthHelper.Auth.Username, Token = result.Token });
                // The leading slash makes this an absolute Prism navigation that replaces the
                // stack, so Back does not return to the code screen.
                await NavigationService.NavigateAsync("/NavigationPage/Home");
            });
        }
        async void ReSendAction()
        {
            // Reads the phone number saved during the phone step. This path relies on a stored
            // user being present.
            var user = Database.User.Get();
            await Call<RegisterDto, Model.General.EmptyDto>("v1/registration/register", new RegisterDto { PhoneNumber = user.PhoneNumber, WebsiteTypeId = SettingService.WebSiteTypeId }, null, (result, pageResult) =>
            {
                // Both the title and the message of the dialog use the localized Success text.
                AlertService.ShowDialog(new DialogDto() { DialogIconTypeId = "1", Title = LocalizeService.Localize(AppResources.Success), Message = LocalizeService.Localize(AppResources.Success) }, null);
            }, null, true, false);

        }
    }
}
