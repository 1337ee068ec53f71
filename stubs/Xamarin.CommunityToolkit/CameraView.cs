// Stand-in for Xamarin.CommunityToolkit's CameraView: a plain view; Shutter takes the stand-in
// phone's picture (what is in front of the camera, the hardware value "camera") and raises
// MediaCaptured with it.
using System;
using System.Text;
using Hardware;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum CameraCaptureMode
    {
        Photo
    }

    public enum CameraOptions
    {
        Front
    }

    public enum CameraFlashMode
    {
        Off
    }

    public class MediaCapturedEventArgs : EventArgs
    {
        public MediaCapturedEventArgs(byte[] imageData) => ImageData = imageData;

        public byte[] ImageData { get; }
    }

    public class CameraView : View
    {
        public CameraCaptureMode CaptureMode { get; set; }

        public CameraOptions CameraOptions { get; set; }

        public CameraFlashMode FlashMode { get; set; }

        public event EventHandler<MediaCapturedEventArgs> MediaCaptured;

        public void Shutter()
        {
            Values.Report("Camera takes a picture of: " + Values.Get("camera"));
            MediaCaptured?.Invoke(this, new MediaCapturedEventArgs(Encoding.UTF8.GetBytes(Values.Get("camera"))));
        }
    }
}
