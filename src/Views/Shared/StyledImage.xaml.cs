/*
 * Wraps an image in a rounded PancakeView and exposes its source, corner radius, size and tap
 * command as bindable properties. Each change callback passes the new value into children built by
 * the XAML: the image, its inner container, and a grid column and row. The source callback writes
 * to the image directly. The corner, width and height callbacks call their CLR setters, which call
 * SetValue again with the value already stored before updating the child. The constructor adds a
 * tap recognizer that reads the command and parameter when the tap happens.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StyledImage : PancakeView
    {
        public static readonly BindableProperty SISourceProperty = BindableProperty.Create(propertyName: "SISource", returnType: typeof(ImageSource), declaringType: typeof(StyledImage), defaultValue: default(ImageSource), defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: SISourceChanged);
        public ImageSource SISource
        {
            get { return (ImageSource)GetValue(SISourceProperty); }
            // Setting the value in code updates the image twice, once from the change callback
            // that SetValue fires and once here, both with the same value.
            set { SetValue(SISourceProperty, value); imgDisplay.Source = value; }
        }

        /// <summary>
        /// Bindings and styles change the value without calling the CLR setter, so this callback
        /// pushes the value into the image itself. Going through the setter would call SetValue,
        /// which drops a one-way binding after its first value.
        /// </summary>
        private static void SISourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as StyledImage).imgDisplay.Source = newValue as ImageSource;
        }

        /// <summary>
        /// The corner radius goes to the inner container (pvImageContainer), not to the outer view.
        /// </summary>
        public static readonly BindableProperty SIImageCornerProperty = BindableProperty.Create(propertyName: "SIImageCorner", returnType: typeof(CornerRadius), declaringType: typeof(StyledImage), defaultValue: null, defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: SIImageCornerChanged);
        public CornerRadius SIImageCorner
        {
            get { return (CornerRadius)GetValue(SIImageCornerProperty); }
            // The child update is done here, so it happens both when code sets the property and
            // when the change callback below calls this setter.
            set { SetValue(SIImageCornerProperty, value); pvImageContainer.CornerRadius = value; }
        }

        private static void SIImageCornerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as StyledImage).SIImageCorner = (CornerRadius)newValue;
        }

        /// <summary>
        /// The value is used in two places: the grid column and the image's width request.
        /// </summary>
        public static readonly BindableProperty SIImageWidthProperty = BindableProperty.Create(propertyName: "SIImageWidth", returnType: typeof(double), declaringType: typeof(StyledImage), defaultValue: null, defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: SIImageWidthChanged);
        public double SIImageWidth
        {
            get { return (double)GetValue(SIImageWidthProperty); }
            // A double becomes an absolute GridLength, so 40 gives a column exactly 40 units wide
            // and an image that asks for 40. The cell therefore matches the image.
            set { SetValue(SIImageWidthProperty, value); column.Width = value; imgDisplay.WidthRequest = value; }
        }

        private static void SIImageWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as StyledImage).SIImageWidth = (double)newValue;
        }

        /// <summary>
        /// The height follows the same pattern as the width, using the grid row instead of the
        /// column.
        /// </summary>
        public static readonly BindableProperty SIImageHeightProperty = BindableProperty.Create(propertyName: "SIImageHeight", returnType: typeof(double), declaringType: typeof(StyledImage), defaultValue: null, defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: SIImageHeightChanged);
        public double SIImageHeight
        {
            get { return (double)GetValue(SIImageHeightProperty); }
            // For 40, row.Height becomes an absolute 40 and the image requests a height of 40.
            set { SetValue(SIImageHeightProperty, value); row.Height = value; imgDisplay.HeightRequest = value; }
        }
        private static void SIImageHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as StyledImage).SIImageHeight = (double)newValue;
        }

        /// <summary>
        /// The default, default(Command), is null, so a tap does nothing until a command is set or
        /// bound.
        /// </summary>
        public static readonly BindableProperty SICommandProperty = BindableProperty.Create(propertyName: "SICommand", returnType: typeof(System.Windows.Input.ICommand), declaringType: typeof(StyledImage), defaultValue: default(Command), defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: SICommandChanged);
        public System.Windows.Input.ICommand SICommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(SICommandProperty); }
            set { SetValue(SICommandProperty, value); }
        }

        private static void SICommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as StyledImage).SICommand = (System.Windows.Input.ICommand)newValue;
        }

        /// <summary>
        /// The parameter defaults to null, and that null is what CanExecute and Execute receive if
        /// it is never set.
        /// </summary>
        public static readonly BindableProperty SICommandParameterProperty = BindableProperty.Create(propertyName: "SICommandParameter", returnType: typeof(object), declaringType: typeof(StyledImage), defaultValue: null, defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: SICommandParameterChanged);
        /// <summary>
        /// You can set programmatically.
        /// </summary>
        public object SICommandParameter
        {
            get { return GetValue(SICommandParameterProperty); }
            set { SetValue(SICommandParameterProperty, value); }
        }

        private static void SICommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as StyledImage).SICommandParameter = newValue;
        }

        public StyledImage()
        {
            // InitializeComponent creates imgDisplay, pvImageContainer, column and row, which
            // every setter and change callback above writes to.
            InitializeComponent();

            // The command closure reads SICommand and SICommandParameter only when a tap happens,
            // so values bound or changed later take effect without a new recognizer.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Command = new Command(() =>
            {
                // A null command makes the tap do nothing. CanExecute is asked with
                // SICommandParameter, the parameter that Execute receives.
                if (SICommand?.CanExecute(SICommandParameter) ?? false)
                {
                    SICommand.Execute(SICommandParameter);
                }

            });

            // The recognizer is added to this view, so a tap anywhere inside the outer PancakeView
            // runs the command, not only a tap on the image.
            this.GestureRecognizers.Add(tapGestureRecognizer);
        }
    }
}
