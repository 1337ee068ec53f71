/*
 * Drives the start screen, which offers three paths, each with a help dialog. The constructor
 * wires the six commands, picks the background image from the theme setting and runs
 * RegisterAndCheckAction at once, so the check begins without a tap. That action verifies a
 * locally stored user with the server and goes to Home on success. When there is no stored user or
 * the check fails, it asks for the read-phone-state permission and then goes to Phone whether the
 * permission is granted or denied.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using ZalriVo.DeviceCheck.Helpers;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Model.User;
using ZalriVo.DeviceCheck.Resources.Lang;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;
using ZalriVo.DeviceCheck.SqLite;
using ZalriVo.DeviceCheck.Model.Entry;
using System;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.ViewModels.Entry
{
    public class StartViewModel : ViewModelBase
    {

        #region Properties

        /// <summary>
        /// Each main command is paired with a help command that shows a localized explanation
        /// dialog.
        /// </summary>
        private DelegateCommand _registerAndCheckCommand;
        public DelegateCommand RegisterAndCheckCommand
        {
            get => _registerAndCheckCommand;
            set => SetProperty(ref _registerAndCheckCommand, value);
        }

        private DelegateCommand _registerAndCheckHelpCommand;
        public DelegateCommand RegisterAndCheckHelpCommand
        {
            get => _registerAndCheckHelpCommand;
            set => SetProperty(ref _registerAndCheckHelpCommand, value);
        }




        private DelegateCommand _justCheckCommand;
        public DelegateCommand JustCheckCommand
        {
            get => _justCheckCommand;
            set => SetProperty(ref _justCheckCommand, value);
        }

        private DelegateCommand _justCheckHelpCommand;
        public DelegateCommand JustCheckHelpCommand
        {
            get => _justCheckHelpCommand;
            set => SetProperty(ref _justCheckHelpCommand, value);
        }



        private DelegateCommand _merchandiserCommand;
        public DelegateCommand MerchandiserCommand
        {
            get => _merchandiserCommand;
            set => SetProperty(ref _merchandiserCommand, value);
        }

        private DelegateCommand _merchandiserHelpCommand;
        public DelegateCommand MerchandiserHelpCommand
        {
            get => _merchandiserHelpCommand;
            set => SetProperty(ref _merchandiserHelpCommand, value);
        }

        #endregion

        #region Model Properties


        private StartDto _model;
        public StartDto Model
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }
        #endregion



        public StartViewModel(
           INavigationService navigationService,
           IDialogService dialogService,
           IAlertService alertService,
           IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService)
        {
            RegisterAndCheckCommand = new DelegateCommand(RegisterAndCheckAction);
            RegisterAndCheckHelpCommand = new DelegateCommand(RegisterAndCheckHelpAction);
            JustCheckCommand = new DelegateCommand(JustCheckAction);
            JustCheckHelpCommand = new DelegateCommand(JustCheckHelpAction);
            MerchandiserCommand = new DelegateCommand(MerchandiserAction);
            MerchandiserHelpCommand = new DelegateCommand(MerchandiserHelpAction);
            // The dark theme selects the dark background. Any other value falls back to the light
            // image.
            Model = new StartDto { BackgroundImage = SettingService.ThemeType == (int)Themes.Dark ? "resource://ZalriVo.DeviceCheck.Resources.DarkAndLight.dark10.jpg" : "resource://ZalriVo.DeviceCheck.Resources.DarkAndLight.light10.jpg" };
            // Started without await, so the constructor returns while the stored-user check
            // continues.
            RegisterAndCheckAction();
        }

        async void RegisterAndCheckAction()
        {
            // A null result from Database.User.Get means no user has been saved yet, and the flow
            // goes straight to the permission request.
            var user = Database.User.Get();
            if (user != null)
            {
                // The stored phone number is sent as Username, together with the string form of
                // Model as ValidationCode.
                await Call<UserDto, UserDto>("v1/registration/check", new UserDto { Username = user.PhoneNumber, ValidationCode = Model.ToString() }, null, async (result, pageResult) =>
                {
                    // An absolute path, so Home replaces the whole navigation stack.
                    await NavigationService.NavigateAsync("/NavigationPage/Home");
                }, ex =>
                {
                    // This permission request runs inside the synchronous failure handler and is
                    // not awaited, so the handler returns before the prompt completes. Both
                    // outcomes lead to Phone.
                    PermissionService.CheckAndRequestCustomPermission(DependencyService.Get<IReadPhoneStatePermisson>() as Xamarin.Essentials.Permissions.BasePlatformPermission, async () =>
                    {
                        await NavigationService.NavigateAsync("Phone");
                    }, async () =>
                    {
                        await NavigationService.NavigateAsync("Phone");
                    });
                });
            }
            else
            {
                // Both callbacks navigate to Phone, so the answer to the prompt does not change
                // where the user goes next.
                await PermissionService.CheckAndRequestCustomPermission(DependencyService.Get<IReadPhoneStatePermisson>() as Xamarin.Essentials.Permissions.BasePlatformPermission, async () =>
                {
                    await NavigationService.NavigateAsync("Phone");
                }, async () =>
                {
                    await NavigationService.NavigateAsync("Phone");
                });
            }
        }
        /// <summary>
        /// The help dialogs share one shape and differ only in the localized message they show.
        /// </summary>
        void RegisterAndCheckHelpAction()
        {
            AlertService.ShowDialog(new DialogDto() { DialogIconTypeId = "4", Title = LocalizeService.Localize(AppResources.Help), Message = LocalizeService.Localize(AppResources.RegisterAndCheckHelpAction) }, null);
        }
        void JustCheckAction()
        {

        }
        void JustCheckHelpAction()
        {
            AlertService.ShowDialog(new DialogDto() { DialogIconTypeId = "4", Title = LocalizeService.Localize(AppResources.Help), Message = LocalizeService.Localize(AppResources.JustCheckHelpAction) }, null);
        }
        void MerchandiserAction()
        {

        }
        void MerchandiserHelpAction()
        {
            AlertService.ShowDialog(new DialogDto() { DialogIconTypeId = "4", Title = LocalizeService.Localize(AppResources.Help), Message = LocalizeService.Localize(AppResources.MerchandiserHelpAction) }, null);
        }

    }
}
