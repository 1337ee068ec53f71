/*
 * Backs a menu dialog whose theme and language choices are bound flags that act as soon as they
 * are set. MenuViewModel stores its navigation service in a static field when constructed. The
 * flag setters in MenuViewModelDto use that field to reload the home page after changing the theme
 * or language. When the dialog opens, the model is filled from the current settings after a delay.
 * The About command shows a version and contact dialog that can open the mail app.
 */
using System;
using System.Threading.Tasks;
using ZalriVo.DeviceCheck.Model;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Main
{
    /// <summary>
    /// Each setter stores its value. Only when the value is true and differs from the saved setting
    /// does it apply the new theme or language and navigate home. Setting a flag to false changes
    /// nothing else, and setting true for the current setting does not navigate, which keeps
    /// SetModel's initial values from triggering a reload.
    /// </summary>
    public class MenuViewModelDto : BaseDto
    {
        private bool _isLightTheme;
        public bool IsLightTheme
        {
            get { return _isLightTheme; }
            set
            {
                SetProperty(ref _isLightTheme, value);

                if (value)
                {
                    if (SettingService.ThemeType != (int)ThemeService.ThemeTypes.Light)
                    {
                        ThemeService.SetTheme((int)ThemeService.ThemeTypes.Light);
                        // The leading slash makes this an absolute Prism navigation that resets
                        // the stack to a NavigationPage holding Home; the call is not awaited.
                        MenuViewModel.SharedNavigationService.NavigateAsync("/NavigationPage/Home");
                    }
                }
            }
        }

        private bool _isDarkTheme;
        public bool IsDarkTheme
        {
            get { return _isDarkTheme; }
            set
            {
                SetProperty(ref _isDarkTheme, value);

                if (value)
                {
                    if (SettingService.ThemeType != (int)ThemeService.ThemeTypes.Dark)
                    {
                        ThemeService.SetTheme((int)ThemeService.ThemeTypes.Dark);
                        MenuViewModel.SharedNavigationService.NavigateAsync("/NavigationPage/Home");
                    }
                }
            }
        }

        private bool _isTurkish;
        public bool IsTurkish
        {
            get { return _isTurkish; }
            set
            {
                SetProperty(ref _isTurkish, value);

                if (value)
                {
                    if (SettingService.LanguageType != (int)LanguageService.LanguageTypes.Tr)
                    {
                        LanguageService.SetLanguage((int)LanguageService.LanguageTypes.Tr);
                        MenuViewModel.SharedNavigationService.NavigateAsync("/NavigationPage/Home");
                    }
                }
            }
        }

        private bool _isEnglish;
        public bool IsEnglish
        {
            get { return _isEnglish; }
            set
            {
                SetProperty(ref _isEnglish, value);

                if (value)
                {
                    if (SettingService.LanguageType != (int)LanguageService.LanguageTypes.En)
                    {
                        LanguageService.SetLanguage((int)LanguageService.LanguageTypes.En);
                        MenuViewModel.SharedNavigationService.NavigateAsync("/NavigationPage/Home");
                    }
                }
            }
        }
    }

    public class MenuViewModel : ViewModelBase, IDialogAware
    {
        /// <summary>
        /// Static so the DTO setters can navigate without a reference to this view model. It holds
        /// the service of the most recently constructed MenuViewModel and is null before the first
        /// one.
        /// </summary>
        public static INavigationService SharedNavigationService;
        
        private MenuViewModelDto _model;
        public MenuViewModelDto Model
        {
            get { return _model; }
            set { SetProperty(ref _model, value); }
        }


        private DelegateCommand _aboutCommand;
        public DelegateCommand AboutCommand
        {
            get { return _aboutCommand; }
            set { SetProperty(ref _aboutCommand, value); }
        }

        public MenuViewModel(INavigationService navigationService, IDialogService dialogService, IAlertService alertService, IPermissionService permissionService
            ) : base(navigationService, dialogService, alertService, permissionService)
        {
            SharedNavigationService = navigationService;
            
            AboutCommand = new DelegateCommand(AboutUs);
        }

        public event Action<IDialogParameters> RequestClose;
        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
            
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            SetModel();
        }

        /// <summary>
        /// Async void with a 500 ms wait, so Model is still unset when the dialog first appears and
        /// arrives later through change notification.
        /// </summary>
        private async void SetModel()
        {
            await Task.Delay(500);
            
            // Only the flags matching the stored theme and language start true; their setters find
            // the setting already equal, so they neither apply it nor navigate.
            Model = new MenuViewModelDto()
            {
                IsLightTheme = SettingService.ThemeType == (int) ThemeService.ThemeTypes.Light,
                IsDarkTheme = SettingService.ThemeType == (int) ThemeService.ThemeTypes.Dark,
                IsTurkish = SettingService.LanguageType == (int) LanguageService.LanguageTypes.Tr,
                IsEnglish = SettingService.LanguageType == (int) LanguageService.LanguageTypes.En,
            };
        }


        private void AboutUs()
        {
            var address = "info@support.example";
            // The message lists the localized version label and app version, a blank line, the
            // email label and address, and then the invitation to write.
            AlertService.ShowDialog(new DialogDto
                {
                    DialogIconTypeId = "2",
                    Title = LocalizeService.Localize(AppResources.AboutUs),
                    Message = LocalizeService.Localize(AppResources.Version) +
                              Environment.NewLine +
                              AppInfo.VersionString +
                              Environment.NewLine +
                              Environment.NewLine +
                              LocalizeService.Localize(AppResources.EMail) +
                              Environment.NewLine +
                              address +
                              Environment.NewLine + 
                              LocalizeService.Localize(AppResources.WouldYouLikeToWriteToUs)
                    ,
                    DialogButtonTypeId = "2"
                }, async (button) =>
                {
                    // Only button id "2" launches a mailto link to the address; any other result
                    // does nothing here.
                    if (button == "2")
                    {
                        await Launcher.OpenAsync("mailto:" + address);
                    }
                }
            );
        }
    }
}
