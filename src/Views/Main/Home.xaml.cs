/*
 * Home page code-behind that loads its compiled XAML and passes animation-view clicks on to the
 * bound HomeViewModel.
 */
using ZalriVo.DeviceCheck.ViewModels.Main;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPageBase
    {
        public Home()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless BindingContext is a HomeViewModel; TestAction receives null.
        /// </summary>
        private void AnimationView_OnClicked(object sender, EventArgs e)
        {
            (BindingContext as HomeViewModel)?.TestAction(null);
        }
    }
}
