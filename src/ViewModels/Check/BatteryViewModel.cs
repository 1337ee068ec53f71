/*
 * Judges battery health by how far the charge level falls while MathService computes pi to
 * PIdecimalCount digits, and turns the drop into a score out of 5. The view model is registered
 * with ObserveService while its page is shown, and the PI notifications it receives drive the
 * progress text and watch for a charger. A charger found before or during the run shows a dialog
 * that ends the test and sets Model.ChargerDedected, so the measured result is discarded.
 */
using System;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// BatteryViewModel
    /// Batarya sağlamlığını Integral of Pi ile anlıyoruz.
    /// </summary>
    public class BatteryViewModel: TestViewModelBase<Model.Check.BatteryDto>, IObserver
    {
        /// <summary>
        /// Work size passed to the pi calculation and also the denominator of the progress
        /// percentage in Observe.
        /// </summary>
        private int PIdecimalCount = 60000;
        private Guid _id = Guid.NewGuid();

        public BatteryViewModel(INavigationService navigationService,
                                IDialogService dialogService,
                                IAlertService alertService,
                                IPermissionService permissionService)
                                : base(navigationService, dialogService, alertService, permissionService, 13, 14)
        {
            Model = new Model.Check.BatteryDto { Progress = "0 %" };
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            ObserveService.Instance.Register(this);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            ObserveService.Instance.UnRegister(this);

            base.OnNavigatedFrom(parameters);
        }

        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.Battery>(async () =>
            {
                try
                {
                    if (CheckCharger())
                    {
                        return;
                    }

                    // ChargeLevel is a 0 to 1 fraction, so both readings are percentages.
                    var startLevel = Xamarin.Essentials.Battery.ChargeLevel * 100;
                    await MathService.CalculatePi(PIdecimalCount);
                    var endLevel = Xamarin.Essentials.Battery.ChargeLevel * 100;

                    // Observe may set ChargerDedected during the calculation when a charger is
                    // plugged in, so the result is thrown away; CheckCharger has already shown the
                    // dialog that ends the test.
                    if (Model.ChargerDedected)
                    {
                        return;
                    }

                    var score = 1;
                    // The score drops by one for each further percentage point of drop: a fall
                    // from 80 to 77.5 is 2.5, which fails the first test and passes the second,
                    // giving 4; a drop of 5 or more gives 1, and a level that rises gives a
                    // negative drop and so 5.
                    if (startLevel - endLevel < 2)
                        score = 5;
                    else if (startLevel - endLevel < 3)
                        score = 4;
                    else if (startLevel - endLevel < 4)
                        score = 3;
                    else if (startLevel - endLevel < 5)
                        score = 2;
                    else
                        score = 1;

                    // The detail string keeps both raw levels, joined by a hyphen.
                    Success(LocalizeService.Localize(AppResources.YourBatterySeemsToBeOK) + Environment.NewLine + LocalizeService.Localize(AppResources.YourScoreIs) + ": " + score.ToString() + " " + LocalizeService.Localize(AppResources.OutOf5), startLevel.ToString() + "-" + endLevel.ToString());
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
                catch (Exception)
                {
                    ExceptionOccured();
                }
            }, () => { Denied(); });
        }
        public System.Guid Id
        {
            get
            {
                return _id;
            }
        }
        public void Observe(string observeType, object item)
        {
            if (observeType == ObserverType.PI)
            {
                // A charger seen mid-run shows the ending dialog through CheckCharger and asks
                // MathService to stop early; Do then sees ChargerDedected and throws the result
                // away.
                if (CheckCharger())
                {
                    MathService.StopPI = true;
                }

                // item is read as a count out of PIdecimalCount: 15000 gives 15000 * 100 / 60000 =
                // 25, shown as "25 %"; the int cast drops any fraction.
                Model.Progress = (int)(Convert.ToSingle(item) * 100 / PIdecimalCount) + " %";
            }
        }

        /// <summary>
        /// Returns true, shows the error dialog whose button ends the test and sets ChargerDedected
        /// whenever the battery state is Charging; any other state returns false with no side
        /// effects.
        /// </summary>
        private bool CheckCharger()
        {
            if (Xamarin.Essentials.Battery.State == BatteryState.Charging)
            {
                AlertService.ShowDialog(new DialogDto
                {
                    DialogIconTypeId = "5",
                    Title = LocalizeService.Localize(AppResources.Error),
                    Message = LocalizeService.Localize(AppResources.PleaseMoveTheDeviceFromChargerAndRestartTheTest)
                },
                (string button) =>
                {
                    EndTest();
                });
                Model.ChargerDedected = true;
                return true;
            }
            return false;
        }
    }
}
