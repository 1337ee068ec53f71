/*
 * Drives the intro slides and the first registration check. The constructor fills Model with three
 * localized slides, flags the last one with IsVeryLastItem, and starts CheckIfAlreadyRegistered
 * without awaiting it. After two seconds, that method either closes the app through a dialog when
 * there is no internet access, or, if AuthHelper.Auth holds credentials, checks them with the
 * server and goes to Home on success. Skip and Get Started both run GetStartedAction. It repeats
 * the server check; when that check fails or no credentials exist, it asks for the
 * read-phone-state permission and then goes to Phone.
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
using ZalriVo.DeviceCheck.Services.Permissions;
using ZalriVo.DeviceCheck.SqLite;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ZalriVo.DeviceCheck.Model.Entry;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.ViewModels.Entry
{
    public class WelcomeViewModel : ViewModelBase
    {

        #region Properties


        private DelegateCommand _skipCommand;
        public DelegateCommand SkipCommand
        {
            get => _skipCommand;
            set => SetProperty(ref _skipCommand, value);
        }

        private DelegateCommand _getStartedCommand;
        public DelegateCommand GetStartedCommand
        {
            get => _getStartedCommand;
            set => SetProperty(ref _getStartedCommand, value);
        }
        #endregion

        #region Model Properties


        private ObservableCollection<WelcomeDto> _model;
        public ObservableCollection<WelcomeDto> Model
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }
        #endregion



        public WelcomeViewModel(
           INavigationService navigationService,
           IDialogService dialogService,
           IAlertService alertService,
           IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService)
        {
            // Skip and Get Started share one command instance, so both buttons run
            // GetStartedAction.
            SkipCommand = GetStartedCommand = new DelegateCommand(GetStartedAction);
            // Only the third slide sets IsVeryLastItem.
            Model = new ObservableCollection<WelcomeDto>
            {
                new WelcomeDto { AnimationPath = "Resources.LottieAnims.welcomeData.json", Header = LocalizeService.Localize(AppResources.Welcome), Explanation = LocalizeService.Localize(AppResources.WelcomeViewModel1) },
                new WelcomeDto { AnimationPath = "Resources.LottieAnims.welcomeRepair.json", Header = LocalizeService.Localize(AppResources.WhatToCheck), Explanation = LocalizeService.Localize(AppResources.WelcomeViewModel2) },
                new WelcomeDto { AnimationPath = "Resources.LottieAnims.welcomeReport.json", Header = LocalizeService.Localize(AppResources.Why), Explanation = LocalizeService.Localize(AppResources.WelcomeViewModel3), IsVeryLastItem = true }
            };
            // Started without await, so the slides are in place while the delayed check runs.
            CheckIfAlreadyRegistered();
        }

        async void CheckIfAlreadyRegistered()
        {
            // The delay lets the constructor finish before the connectivity check and any dialog
            // or navigation.
            await Task.Delay(2000);
            // Without internet access an error dialog is shown. Its button callback closes the
            // app.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                AlertService.ShowDialog(new DialogDto() { DialogIconTypeId = "5", Title = LocalizeService.Localize(AppResources.Error), Message = LocalizeService.Localize(AppResources.ThisAppNeedsActiveInternetConnection) }, (string button) => { Application.Current.Quit(); });
            }
            else if (AuthHelper.Auth != null)
            {
                // The failure handler is empty, so a token that does not validate simply leaves
                // the user on the intro slides.
                await Call<TokenDto, TokenDto>("v1/registration/check", AuthHelper.Auth, null, async (result, pageResult) =>
                {
                    // Absolute navigation replaces the stack, so Back from Home does not return to
                    // the slides.
                    await NavigationService.NavigateAsync("/NavigationPage/Home");
                }, ex =>
                {

                });
            }
        }

        async void GetStartedAction()
        {
            // A null AuthHelper.Auth skips the server check and goes straight to the permission
            // request.
            if (AuthHelper.Auth != null)
            {
                // Unlike the background check, a failure here is not ignored; it leads on to the
                // Phone step.
                await Call<TokenDto, TokenDto>("v1/registration/check", AuthHelper.Auth, null, async (result, pageResult) =>
                {
                    await NavigationService.NavigateAsync("/NavigationPage/Home");
                }, ex =>
                {
                    // Not awaited inside the synchronous failure handler. Both the granted and the
                    // denied callback navigate to Phone.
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
                // the next page.
                await PermissionService.CheckAndRequestCustomPermission(DependencyService.Get<IReadPhoneStatePermisson>() as Xamarin.Essentials.Permissions.BasePlatformPermission, async () =>
                {
                    await NavigationService.NavigateAsync("Phone");
                }, async () =>
                {
                    await NavigationService.NavigateAsync("Phone");
                });
            }
        }
    }
}
