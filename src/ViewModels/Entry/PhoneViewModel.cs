/*
 * Handles the phone-number step of registration. The constructor fills Model from the platform
 * IDeviceService and starts CheckAreaCode without awaiting it. After two seconds, that check does
 * one of three things: it shows an error dialog when no area code was found, it auto-registers
 * under a random identifier for any area code other than "+90", or it leaves the page for manual
 * entry. RegisterAction validates the typed number, saves it locally, registers it and moves on to
 * the Code page.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using ZalriVo.DeviceCheck.Helpers;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Model.User;
using ZalriVo.DeviceCheck.Resources.Lang;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.SqLite;
using System.Threading.Tasks;
using ZalriVo.DeviceCheck.Model.Entry;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.ViewModels.Entry
{
    public class PhoneViewModel : ViewModelBase
    {

        #region Properties

        private DelegateCommand _registerCommand;
        public DelegateCommand RegisterCommand
        {
            get => _registerCommand;
            set => SetProperty(ref _registerCommand, value);
        }
        #endregion

        #region Model Properties


        private PhoneDto _model;
        public PhoneDto Model
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }
        #endregion



        public PhoneViewModel(
           INavigationService navigationService,
           IDialogService dialogService,
           IAlertService alertService,
           IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService)
        {
            RegisterCommand = new DelegateCommand(RegisterAction);
            // Each value comes from a separate call to the platform device service.
            Model = new PhoneDto { Phone = DependencyService.Get<IDeviceService>().GetPhoneNumber(), AreaCode = DependencyService.Get<IDeviceService>().GetAreaCode(), CountryCode = DependencyService.Get<IDeviceService>().GetCountryCode() };
            CheckAreaCode();
        }

        async void CheckAreaCode()
        {
            // The delay lets the constructor return before any dialog or navigation is attempted.
            await Task.Delay(2000);
            if (string.IsNullOrEmpty(Model.AreaCode))
            {
                // The dialog's button rebuilds the stack as Welcome then Phone through an absolute
                // path.
                AlertService.ShowDialog(new DialogDto() { DialogIconTypeId = "5", Title = LocalizeService.Localize(AppResources.Error), Message = LocalizeService.Localize(AppResources.PleaseGiveTelephonyPermissionToContinue) }, async button => { await NavigationService.NavigateAsync("/NavigationPage/Welcome/Phone"); });
            }
            else if (Model.AreaCode != "+90")
            {
                // A random 10-character value is stored as the phone number, with no token, before
                // the auto-registration call. The request then takes its PhoneNumber from
                // AuthHelper.Auth.Username.
                Database.User.Save(new UserDbEntity() { PhoneNumber = SecurityHelper.CreateRandomStringKey(10), Token = null });
                await Call<RegisterDto, UserDto>("v1/registration/register/auto", new RegisterDto { PhoneNumber = AuthHelper.Auth.Username, WebsiteTypeId = SettingService.WebSiteTypeId, Country = Model.CountryCode }, null, async (result, pageResult) =>
                {
                    Database.User.Save(new UserDbEntity { PhoneNumber = AuthHelper.Auth.Username, Token = result.Token });
                    await NavigationService.NavigateAsync("/NavigationPage/Home");
                });
            }
        }

        async void RegisterAction()
        {
            // Returns before anything is saved or sent when Model.Validate(0) fails.
            if (!Model.Validate(0)) return;
            // The cleaned number is saved first so that ReSendAction on the Code page can read it
            // back.
            Database.User.Save(new UserDbEntity { PhoneNumber = Model.CleanPhone() });
            await Call<RegisterDto, Model.General.EmptyDto>("v1/registration/register", new RegisterDto { PhoneNumber = Model.CleanPhone(), WebsiteTypeId = SettingService.WebSiteTypeId, Country = Model.CountryCode }, null, async (result, pageResult) =>
            {
                // Relative navigation pushes Code on top of this page, unlike the absolute Home
                // navigations.
                await NavigationService.NavigateAsync("Code");
            }, null, true, false);

        }
    }
}
