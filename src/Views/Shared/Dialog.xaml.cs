/*
 * Builds a dialog in code: a mask, then five icons and four buttons whose visibility follows
 * Data.DialogIconTypeId or Data.DialogButtonTypeId through converters, each given its own type id.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PancakeView;
using Prism.Services.Dialogs.Xaml;
using FontAwesome.Solid;

using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Converters;
using ZalriVo.DeviceCheck.ViewModels.Entry;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dialog : StackLayout
    {
        public Dialog()
        {
            // Builds the layout in code, in InitializeComponent below.
            InitializeComponent();
        }

        /// <summary>
        /// The DialogImage style and converters go into Resources before CreateIcon looks them up.
        /// </summary>
        private void InitializeComponent()
        {
            var mask = new BoxView();
            SetValue(DialogLayout.UseMaskProperty, (bool?)true);
            mask.BackgroundColor = (Color)FindResource("TextColorLightT5");
            SetValue(DialogLayout.MaskProperty, mask);

            var iconConverter = new DialogIconTypeToVisibilityConverter();
            var buttonConverter = new DialogButtonTypeToVisibilityConverter();
            Resources.Add("dialogIconTypeToVisibilityConverter", iconConverter);
            Resources.Add("dialogButtonTypeToVisibilityConverter", buttonConverter);

            var dialogImage = new Style(typeof(Image));
            dialogImage.Setters.Add(new Setter { Property = WidthRequestProperty, Value = 75d });
            dialogImage.Setters.Add(new Setter { Property = HeightRequestProperty, Value = 75d });
            Resources.Add("DialogImage", dialogImage);

            var frame = new PancakeView
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = 300d,
                Padding = new Thickness(0d),
                BackgroundColor = (Color)FindResource("BackgroundColor"),
                CornerRadius = (CornerRadius)FindResource("DefaultCornerRadius"),
                Margin = new Thickness(50d, 50d, 50d, 50d),
                Shadow = new DropShadow(),
                Border = new Border
                {
                    Color = (Color)FindResource("TextColor"),
                    Thickness = 1
                }
            };

            var content = new StackLayout
            {
                Margin = (Thickness)FindResource("DefaultMargin"),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            Image CreateIcon(string iconTypeId, Icon icon, Color color)
            {
                var image = new Image();
                image.SetBinding(IsVisibleProperty, new Binding("Data.DialogIconTypeId", converter: iconConverter, converterParameter: iconTypeId));
                image.Style = (Style)FindResource("DialogImage");
                image.Source = new IconSource { Icon = icon, Color = color };
                return image;
            }

            content.Children.Add(CreateIcon("1", Icon.Check, Color.Green));
            content.Children.Add(CreateIcon("5", Icon.ExclamationCircle, Color.Red));
            content.Children.Add(CreateIcon("2", Icon.Info, Color.Green));
            content.Children.Add(CreateIcon("4", Icon.Question, Color.Wheat));
            content.Children.Add(CreateIcon("3", Icon.ExclamationTriangle, Color.Yellow));

            var title = new Label();
            title.SetBinding(Label.TextProperty, new Binding("Data.Title"));
            title.Margin = new Thickness(0d, 20d, 0d, 0d);
            title.HorizontalTextAlignment = TextAlignment.Center;
            title.TextColor = (Color)FindResource("TextColorDark");
            title.FontFamily = "PSMedium";
            title.FontSize = (double)FindResource("FontBig");
            content.Children.Add(title);

            var message = new Label();
            message.SetBinding(Label.TextProperty, new Binding("Data.Message"));
            message.HorizontalTextAlignment = TextAlignment.Center;
            message.TextColor = (Color)FindResource("TextColor");
            message.FontFamily = "PSMedium";
            message.FontSize = (double)FindResource("FontNormal");
            content.Children.Add(message);

            var buttons = new StackLayout { Orientation = StackOrientation.Horizontal };
            buttons.SetBinding(WidthRequestProperty, new Binding("ScreenWidth", source: StyleService.Current));
            buttons.HorizontalOptions = LayoutOptions.FillAndExpand;
            buttons.Margin = new Thickness(0d, 25d, 0d, 0d);
            buttons.Spacing = 0d;

            LoadingButton CreateButton(string buttonTypeId, string commandPath, string styleKey, string textColorKey, string textKey)
            {
                var button = new LoadingButton();
                button.SetBinding(IsVisibleProperty, new Binding("Data.DialogButtonTypeId", converter: buttonConverter, converterParameter: buttonTypeId));
                button.SetBinding(LoadingButton.LBCommandProperty, new Binding(commandPath));
                button.Style = (Style)FindResource(styleKey);
                button.LBTextColor = (Color)FindResource(textColorKey);
                button.HorizontalOptions = LayoutOptions.FillAndExpand;
                button.LBText = (string)new LocalizeExtension { Text = textKey }.ProvideValue(null);
                return button;
            }

            buttons.Children.Add(CreateButton("1", "OkCommand", "LoadingButton", "TextColorLightNoTheme", "OK"));
            buttons.Children.Add(CreateButton("2", "YesCommand", "LoadingButton", "TextColorLightNoTheme", "Yes"));
            buttons.Children.Add(CreateButton("3", "NoCommand", "LoadingButtonLink", "TextColorDark", "No"));
            buttons.Children.Add(CreateButton("4", "CancelCommand", "LoadingButtonLink", "TextColorDark", "Cancel"));

            content.Children.Add(buttons);
            frame.Content = content;
            Children.Add(frame);
        }

        private object FindResource(string key)
        {
            // Checks this view's resources first, then falls back to the application's.
            return Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
        }
    }
}
