/*
 * Tests the hardware buttons by listening for KeyDown notifications from ObserveService while the
 * page is shown; Do does nothing because the test advances only as keys arrive. Volume up, volume
 * down and power (or sleep) each flip their image from the fail icon to the OK icon and set their
 * flag, and once all three flags are set the test reports success.
 */
using System;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class ButtonsViewModel : TestViewModelBase<ButtonsDto>, IObserver
    {
        public Guid Id
        {
            get { return _id; }
        }
        private Guid _id = Guid.NewGuid();

        public ButtonsViewModel(INavigationService navigationService,
                                IDialogService dialogService,
                                IAlertService alertService,
                                IPermissionService permissionService)
                                : base(navigationService, dialogService, alertService, permissionService, 6, 9)
        {
            // All three buttons start as not pressed, shown with the fail icon.
            Model = new ButtonsDto
            {
                UpImage = "resource://ZalriVo.DeviceCheck.Resources.Icons.testFail.png",
                DownImage = "resource://ZalriVo.DeviceCheck.Resources.Icons.testFail.png",
                PowerImage = "resource://ZalriVo.DeviceCheck.Resources.Icons.testFail.png"
            };
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            ObserveService.Instance.Register(this);

            base.OnNavigatedTo(parameters);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            ObserveService.Instance.UnRegister(this);

            base.OnNavigatedFrom(parameters);
        }


        public override void Do()
        {

        }

        /// <summary>
        /// Key names matching none of the branches are ignored, and a key pressed again only sets
        /// the same flag, so order and repeats do not matter.
        /// </summary>
        public void Observe(string observeType, object item)
        {
            if (observeType == ObserverType.KeyDown)
            {
                if (item.ToString() == "volumeUp")
                {
                    Model.UpImage = "resource://ZalriVo.DeviceCheck.Resources.Icons.testOK.png";
                    Model.Up = true;
                }
                else if (item.ToString() == "volumeDown")
                {
                    Model.DownImage = "resource://ZalriVo.DeviceCheck.Resources.Icons.testOK.png";
                    Model.Down = true;
                }
                else if (item.ToString() == "power" || item.ToString() == "sleep")
                {
                    Model.PowerImage = "resource://ZalriVo.DeviceCheck.Resources.Icons.testOK.png";
                    Model.Power = true;
                }

                // Checked after every key, so success comes on the keypress that completes the
                // set: up, up, power, down succeeds at down.
                if (Model.Up && Model.Down && Model.Power)
                {
                    Success(LocalizeService.Localize(AppResources.YourButtonsSeemsToBeWorking), null);
                }
            }
        }
    }
}
