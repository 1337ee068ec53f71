/*
 * Code-behind linking a camera control to its view model: the model's picture event fires the
 * shutter and marks the model busy, and the captured image bytes go to the model's face service.
 */
using System;

using ZalriVo.DeviceCheck.ViewModels.Check;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Views.Check
{
    public partial class CameraFront
    {
        private CameraFrontViewModel _cameraFrontViewModel;

        public CameraFront()
        {
            InitializeComponent();
            BindingContextChanged += CameraFront_BindingContextChanged;
            cameraView.MediaCaptured += CameraView_MediaCaptured;
        }

        private void CameraFront_BindingContextChanged(object sender, EventArgs e)
        {
            // The field becomes null when the new context is not a CameraFrontViewModel.
            _cameraFrontViewModel = BindingContext as CameraFrontViewModel;

            if (_cameraFrontViewModel != null)
            {
                // Unsubscribing first means re-binding the same model never attaches the handler
                // twice.
                _cameraFrontViewModel.PictureEvent -= _cameraFrontViewModel_PictureEvent;
                _cameraFrontViewModel.PictureEvent += _cameraFrontViewModel_PictureEvent;
            }
        }

        private void CameraView_MediaCaptured(object sender, MediaCapturedEventArgs e)
        {
            _cameraFrontViewModel.FaceService.Dedect(e.ImageData);
        }

        private void _cameraFrontViewModel_PictureEvent()
        {
            cameraView.Shutter();

            _cameraFrontViewModel.IsBusy = true;
        }
    }
}
