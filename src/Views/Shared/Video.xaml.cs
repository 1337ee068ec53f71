/*
 * Defines a tappable tile that holds an image. Bindable properties for source, corner radius,
 * width and height are passed on to the child elements image and view, and a tap runs a bound
 * command. Each property reaches the children two ways: the CLR setter writes them directly, and
 * the property-changed callback, fired when bindings or styles call SetValue, goes back through
 * that same setter. Re-entering the setter stores an equal value, which raises no further change,
 * so the loop ends after one pass.
 */
using FFImageLoading.Forms;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Video : PancakeView
    {
        /// <summary>
        /// The changed callback is what lets bound or styled values reach the child image. Without
        /// it, the setter would cover only assignments made from code.
        /// </summary>
        public static readonly BindableProperty VImageSourceProperty = BindableProperty.Create(nameof(VImageSource), typeof(string), typeof(Video), null, BindingMode.OneWay, null, VImageSourceChanged);

        public string VImageSource
        {
            get => (string)GetValue(VImageSourceProperty);
            set
            {
                SetValue(VImageSourceProperty, value);
                // The raw string, null included, goes to SISource unchanged.
                image.SISource = value;
            }
        }

        static void VImageSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Video)bindable).VImageSource = (string)newValue;
        }

        public static readonly BindableProperty VImageCornerProperty = BindableProperty.Create(nameof(VImageCorner), typeof(double), typeof(Video), null, BindingMode.OneWay, null, VImageCornerChanged);

        public double VImageCorner
        {
            get => (double)GetValue(VImageCornerProperty);
            set
            {
                SetValue(VImageCornerProperty, value);
                // Only view gets the radius; image is not given one here.
                view.CornerRadius = value;
            }
        }

        static void VImageCornerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Video)bindable).VImageCorner = (double)newValue;
        }

        public static readonly BindableProperty VImageWidthProperty = BindableProperty.Create(nameof(VImageWidth), typeof(double), typeof(Video), null, BindingMode.OneWay, null, VImageWidthChanged);

        public double VImageWidth
        {
            get => (double)GetValue(VImageWidthProperty);
            set
            {
                SetValue(VImageWidthProperty, value);
                // Width and height go to both view and image so the two stay the same size. For
                // example, VImageWidth = 120 requests 120 for each.
                view.WidthRequest = value;
                image.WidthRequest = value;
            }
        }

        static void VImageWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Video)bindable).VImageWidth = (double)newValue;
        }

        public static readonly BindableProperty VImageHeightProperty = BindableProperty.Create(nameof(VImageHeight), typeof(double), typeof(Video), null, BindingMode.OneWay, null, VImageHeightChanged);

        public double VImageHeight
        {
            get => (double)GetValue(VImageHeightProperty);
            set
            {
                SetValue(VImageHeightProperty, value);
                view.HeightRequest = value;
                image.HeightRequest = value;
            }
        }

        static void VImageHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Video)bindable).VImageHeight = (double)newValue;
        }

        public static readonly BindableProperty VCommandProperty = BindableProperty.Create(nameof(VCommand), typeof(ICommand), typeof(Video), null, BindingMode.OneWay, null, VCommandChanged);

        /// <summary>
        /// Unlike the image properties, this setter only stores the value. The tap gesture reads it
        /// when a tap happens, so rebinding it takes effect on the next tap.
        /// </summary>
        public ICommand VCommand
        {
            get => (ICommand)GetValue(VCommandProperty);
            set => SetValue(VCommandProperty, value);
        }

        /// <summary>
        /// The value is already stored when this fires, so reassigning it changes nothing.
        /// </summary>
        static void VCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Video)bindable).VCommand = (ICommand)newValue;
        }

        public static readonly BindableProperty VCommandParameterProperty = BindableProperty.Create(nameof(VCommandParameter), typeof(object), typeof(Video), null, BindingMode.OneWay, null, VCommandParameterChanged);

        public object VCommandParameter
        {
            get => GetValue(VCommandParameterProperty);
            set => SetValue(VCommandParameterProperty, value);
        }

        static void VCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Video)bindable).VCommandParameter = newValue;
        }

        public Video()
        {
            // This must come first because it creates image and view, which the property setters
            // write to.
            InitializeComponent();

            // The gesture wraps VCommand instead of holding it, so the current VCommand and
            // VCommandParameter are looked up on each tap.
            var gesture = new TapGestureRecognizer()
            {
                Command = new Command(() => {
                    // The command runs only when VCommand is set and CanExecute(VCommandParameter) returns
                    // true. With no command bound, a tap does nothing.
                    if (VCommand?.CanExecute(VCommandParameter) ?? false)
                    {
                        VCommand.Execute(VCommandParameter);
                    }
                })
            };
            // The recognizer is attached to the tile itself, not to a child element.
            GestureRecognizers.Add(gesture);
        }
    }
}
