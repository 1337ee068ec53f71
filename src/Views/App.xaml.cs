using Prism.DryIoc;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views
{
    public partial class App : PrismApplication
    {
        public App(Prism.IPlatformInitializer initializer) : base(initializer)
        {
        }

        protected override async void OnInitialized()
        {

            // Flags must be set before any page using MediaElement is created.
            Device.SetFlags(new[] { "MediaElement_Experimental" });


            InitializeComponent();

            // The leading slash resets the stack, making Welcome the root page.
            await NavigationService.NavigateAsync("/NavigationPage/Welcome");
        }
    }
}
