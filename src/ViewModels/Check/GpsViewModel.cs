/*
 * Checks location once permission to use it while the app is in use is granted: Do asks
 * Xamarin.Essentials for one location at medium accuracy, waiting up to ten seconds. A real,
 * recent fix is a success; a fix from a mock provider or one older than five days shows an error
 * dialog whose button ends the test, and no fix at all is treated as location being turned off.
 * The CancellationTokenSource is kept so that leaving the page cancels a request still pending.
 */
using System;
using System.Threading;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// GpsViewModel
    /// </summary>
    public class GpsViewModel : TestViewModelBase<GpsDto>
    {
        /// <summary>
        /// Created for each request in Do and cancelled by OnNavigatedFrom; null until Do runs.
        /// </summary>
        private CancellationTokenSource _cts;

        public GpsViewModel(INavigationService navigationService,
                                IDialogService dialogService,
                                IAlertService alertService,
                                IPermissionService permissionService)
                                : base(navigationService, dialogService, alertService, permissionService, 11, 12)
        {
        }

        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.LocationWhenInUse>(async () =>
            {
                try
                {
                    var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));
                    _cts = new CancellationTokenSource();
                    var location = await Geolocation.GetLocationAsync(request, _cts.Token);

                    // A null location skips both checks and falls through to FeatureNotEnabled.
                    if (location != null)
                    {
                        if (location.IsFromMockProvider)
                        {
                            AlertService.ShowDialog(new DialogDto
                            {
                                DialogIconTypeId = "5",
                                Title = LocalizeService.Localize(AppResources.Error),
                                Message = LocalizeService.Localize(AppResources.YourGpsDataIsComingFromAFakeServicePlaseCancelThatServiceAndTryAgain)
                            },
                            (string button) =>
                            {
                                EndTest();
                            });
                            return;
                        }
                        else if (location.Timestamp.Date < DateTime.UtcNow.AddDays(-5d))
                        {
                            AlertService.ShowDialog(new DialogDto
                            {
                                DialogIconTypeId = "5",
                                Title = LocalizeService.Localize(AppResources.Error),
                                Message = LocalizeService.Localize(AppResources.YourGpsDataIsVeryOldPleaseGoOutWhereGpsIsAvailableAndTyrAgain)
                            },
                            (string button) =>
                            {
                                EndTest();
                            });
                            return;
                        }
                        Success(LocalizeService.Localize(AppResources.YourGpsSeemsToBeWorking), null);
                        return;
                    }
                    FeatureNotEnabled();
                }
                catch (FeatureNotSupportedException)
                {
                    NotSupported();
                }
                catch (FeatureNotEnabledException)
                {
                    FeatureNotEnabled();
                }
                catch (PermissionException)
                {
                    Denied();
                }
                catch (OperationCanceledException)
                {
                    // The user left the page, and OnNavigatedFrom cancelled the request.
                }
                catch (Exception)
                {
                    ExceptionOccured();
                }
            }, () => { Denied(); });
        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // The IsCancellationRequested check keeps a second navigation away from cancelling
            // again; before Do has run there is nothing to cancel.
            if (_cts != null && !_cts.IsCancellationRequested)
                _cts.Cancel();

            base.OnNavigatedFrom(parameters);
        }
    }
}
