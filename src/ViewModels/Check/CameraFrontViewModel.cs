/*
 * Drives the front camera test: ShutterCommand raises PictureEvent for whatever has subscribed,
 * while Do, once camera permission is granted, waits for the current FaceService to leave the
 * Running state. Then the busy flag is cleared, the test is marked not started unless a face was
 * found, and a fresh FaceService replaces the old one for the next attempt. A refused permission
 * ends the test as denied.
 */
using System;
using System.Threading.Tasks;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// CameraFrontViewModel
    /// </summary>
    public class CameraFrontViewModel : TestViewModelBase<CameraFrontDto>
    {
        public delegate void PictureHandler();
        public event PictureHandler PictureEvent;

        private FaceService _faceService;
        private DelegateCommand _shutterCommand;

        public FaceService FaceService
        {
            get
            {
                return _faceService;
            }
            set
            {
                _faceService = value;
            }
        }

        public DelegateCommand ShutterCommand
        {
            get
            {
                return _shutterCommand;
            }
            set
            {
                SetProperty(ref _shutterCommand, value);
            }
        }

        public CameraFrontViewModel(INavigationService navigationService,
                                        IDialogService dialogService,
                                        IAlertService alertService,
                                        IPermissionService permissionService)
                                        : base(navigationService, dialogService, alertService, permissionService, 15)
        {
            ShutterCommand = new DelegateCommand(ShutterAction);

            FaceService = new FaceService();
        }

        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.Camera>(async () =>
            {
                try
                {
                    // Polls every half second with no time limit, so the wait lasts as long as the
                    // status stays Running.
                    while (FaceService.FaceServiceStatus == FaceServiceStatus.Running)
                    {
                        await Task.Delay(500);
                    }

                    IsBusy = false;
                    if (FaceService.FaceServiceStatus != FaceServiceStatus.Found)
                    {
                        Model.TestStarted = false;
                    }
                    // The Found result is read from the old instance above, before it is replaced
                    // here.
                    FaceService = new FaceService();
                }
                catch (FeatureNotSupportedException)
                {

                }
                catch (FeatureNotEnabledException)
                {

                }
                catch (PermissionException)
                {

                }
                catch (Exception)
                {

                }
            }, () => { Denied(); });
        }

        /// <summary>
        /// Only raises the event; with no subscriber nothing happens.
        /// </summary>
        private void ShutterAction()
        {
            PictureEvent?.Invoke();
        }
    }
}
