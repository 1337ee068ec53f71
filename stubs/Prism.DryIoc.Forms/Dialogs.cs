// Stand-in for Prism's dialog service (Prism.Services.Dialogs, Prism.Services.Dialogs.Xaml): a
// registered dialog view with its view model, shown over the current page until its view model
// asks to close.
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services.Dialogs.Xaml;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Services.Dialogs.Xaml")]

namespace Prism.Services.Dialogs
{
    public interface IDialogParameters
    {
        T GetValue<T>(string key);
    }

    public class DialogParameters : ParametersBase, IDialogParameters
    {
    }

    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }
    }

    public interface IDialogAware
    {
        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);

        event Action<IDialogParameters> RequestClose;
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters = null, Action<IDialogResult> callback = null);
    }

    public class DialogService : IDialogService
    {
        class DialogResult : IDialogResult
        {
            public IDialogParameters Parameters { get; set; }
        }

        /// <summary>
        /// One shown dialog: the mask and the view, laid over the page that was on top.
        /// </summary>
        class Shown
        {
            public Page Host;
            public AbsoluteLayout Layer;
            public Action Close;
        }

        readonly Container _container;
        readonly List<Shown> _shown = new List<Shown>();

        internal DialogService(Container container) => _container = container;

        static Page TopPage => Application.Current.MainPage is NavigationPage navigationPage ? navigationPage.CurrentPage : Application.Current.MainPage;

        public void ShowDialog(string name, IDialogParameters parameters = null, Action<IDialogResult> callback = null)
        {
            var host = TopPage;
            var view = _container.CreateDialog(name, host);
            var aware = (IDialogAware)view.BindingContext;
            var layer = new AbsoluteLayout();
            var shown = new Shown { Host = host, Layer = layer };

            var mask = DialogLayout.GetUseMask(view) == false ? null : DialogLayout.GetMask(view) ?? new BoxView { Color = Color.Black, Opacity = 0.75 };
            if (mask != null)
            {
                if (DialogLayout.GetCloseOnBackgroundTapped(view) == true)
                    mask.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => shown.Close()) });
                layer.Children.Add(mask, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            }
            layer.Children.Add(view, new Rectangle(0.5, 0.5, -1, -1), AbsoluteLayoutFlags.PositionProportional);
            // Prism puts a dialog into the ContentPage's own content; here the layer only gets the
            // page as its parent and stays out of its layout, so it is seen only through
            // DialogsOver.
            layer.Parent = host;

            void Close(IDialogParameters result)
            {
                if (!_shown.Contains(shown) || !aware.CanCloseDialog())
                    return;
                _shown.Remove(shown);
                aware.RequestClose -= Close;
                aware.OnDialogClosed();
                callback?.Invoke(new DialogResult { Parameters = result ?? new DialogParameters() });
            }

            shown.Close = () => Close(null);
            aware.RequestClose += Close;
            aware.OnDialogOpened(parameters ?? new DialogParameters());
            _shown.Add(shown);
        }

        /// <summary>
        /// The dialogs shown over the given page, the last one on top.
        /// </summary>
        public IReadOnlyList<View> DialogsOver(Page page) => _shown.Where(s => s.Host == page).Select(s => (View)s.Layer).ToList();

        /// <summary>
        /// The hardware back button closes the top dialog over the page; false when there is none.
        /// </summary>
        public bool CloseTop(Page page)
        {
            var top = _shown.LastOrDefault(s => s.Host == page);
            top?.Close();
            return top != null;
        }
    }
}

namespace Prism.Services.Dialogs.Xaml
{
    public static class DialogLayout
    {
        public static readonly BindableProperty UseMaskProperty =
            BindableProperty.CreateAttached("UseMask", typeof(bool?), typeof(DialogLayout), null);

        public static readonly BindableProperty MaskProperty =
            BindableProperty.CreateAttached("Mask", typeof(View), typeof(DialogLayout), null);

        public static readonly BindableProperty CloseOnBackgroundTappedProperty =
            BindableProperty.CreateAttached("CloseOnBackgroundTapped", typeof(bool?), typeof(DialogLayout), null);

        public static bool? GetUseMask(BindableObject view) => (bool?)view.GetValue(UseMaskProperty);

        public static void SetUseMask(BindableObject view, bool? value) => view.SetValue(UseMaskProperty, value);

        public static View GetMask(BindableObject view) => (View)view.GetValue(MaskProperty);

        public static void SetMask(BindableObject view, View value) => view.SetValue(MaskProperty, value);

        public static bool? GetCloseOnBackgroundTapped(BindableObject view) => (bool?)view.GetValue(CloseOnBackgroundTappedProperty);

        public static void SetCloseOnBackgroundTapped(BindableObject view, bool? value) => view.SetValue(CloseOnBackgroundTappedProperty, value);
    }
}
