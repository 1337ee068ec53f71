/*
 * Builds a tappable card from a PancakeView whose look is set through bindable properties, each of
 * which forwards its value into a child element named in the XAML (pvContainer, lblTitle,
 * iconPlus, imgMain, pvImageContainer). Every property follows one pattern: its propertyChanged
 * callback calls the CLR setter, which stores the value again and copies it to the child. Because
 * of this, bindings, styles and direct assignment all reach the child the same way. A tap gesture
 * attached in the constructor runs the bound command with the bound parameter.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddStory : PancakeView
    {
        public AddStory()
        {
            // The children that the property setters write into are created here, so this call
            // must come before anything else touches them.
            InitializeComponent();
            var tapGestureRecognizer = new TapGestureRecognizer();
            // The command reads ASCommand and ASCommandParameter at tap time, so rebinding either
            // one later needs no new gesture registration.
            tapGestureRecognizer.Command = new Command(() =>
            {
                // When no command is bound, the null-conditional yields null, which is not equal
                // to true, so the tap does nothing. A command whose CanExecute returns false for
                // the current parameter is skipped the same way.
                if (ASCommand?.CanExecute(ASCommandParameter) == true)
                {
                    ASCommand.Execute(ASCommandParameter);
                }
            });

            // The recognizer is attached to this view's own GestureRecognizers, so a tap anywhere
            // on the card counts, not just a tap on one child.
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        #region ASCornerRadius

        /// <summary>
        /// A default such as this 0 never raises propertyChanged. Until a value is actually set,
        /// pvContainer keeps whatever corner radius its XAML gives it.
        /// </summary>
        public static readonly BindableProperty ASCornerRadiusProperty =
            BindableProperty.Create(
                propertyName: nameof(ASCornerRadius),
                returnType: typeof(double),
                declaringType: typeof(AddStory),
                defaultValue: default(double),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASCornerRadiusChanged);

        public double ASCornerRadius
        {
            get { return (double)GetValue(ASCornerRadiusProperty); }
            set
            {
                SetValue(ASCornerRadiusProperty, value);
                // Casting a double gives a uniform radius. For example, setting 12 rounds all four
                // corners of pvContainer by 12.
                pvContainer.CornerRadius = (CornerRadius)value;
            }
        }

        /// <summary>
        /// Bindings, styles and XAML attributes store the value through SetValue and bypass the CLR
        /// setter, so this callback routes them back through the setter to reach the child. The
        /// setter's second SetValue stores an equal value, so no further change notification fires
        /// and the loop ends there.
        /// </summary>
        static void ASCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASCornerRadius = (double)newValue;
        }

        #endregion

        #region ASBackGroundColor

        public static readonly BindableProperty ASBackGroundColorProperty =
            BindableProperty.Create(
                propertyName: nameof(ASBackGroundColor),
                returnType: typeof(Color),
                declaringType: typeof(AddStory),
                defaultValue: default(Color),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASBackGroundColorChanged);

        public Color ASBackGroundColor
        {
            get { return (Color)GetValue(ASBackGroundColorProperty); }
            // The colour goes to the inner pvContainer, not to this outer PancakeView, so the
            // outer view's own BackgroundColor is left as it was.
            set { SetValue(ASBackGroundColorProperty, value); pvContainer.BackgroundColor = value; }
        }

        static void ASBackGroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASBackGroundColor = (Color)newValue;
        }

        #endregion

        #region ASTitle

        public static readonly BindableProperty ASTitleProperty =
            BindableProperty.Create(
                propertyName: nameof(ASTitle),
                returnType: typeof(string),
                declaringType: typeof(AddStory),
                defaultValue: default(string),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASTitleChanged);

        public string ASTitle
        {
            get { return (string)GetValue(ASTitleProperty); }
            // The text is copied straight into lblTitle. A null title is passed through unchanged.
            set { SetValue(ASTitleProperty, value); lblTitle.Text = value; }
        }

        static void ASTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASTitle = (string)newValue;
        }

        #endregion

        #region ASTitleColor

        /// <summary>
        /// Transparent is only the stored default. Since the default raises no change, lblTitle and
        /// iconPlus keep their XAML colours until ASTitleColor is set.
        /// </summary>
        public static readonly BindableProperty ASTitleColorProperty =
            BindableProperty.Create(
                propertyName: nameof(ASTitleColor),
                returnType: typeof(Color),
                declaringType: typeof(AddStory),
                defaultValue: Color.Transparent,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASTitleColorChanged);

        public Color ASTitleColor
        {
            get { return (Color)GetValue(ASTitleColorProperty); }
            set
            {
                SetValue(ASTitleColorProperty, value);
                lblTitle.TextColor = value;
                // One colour drives both the title text and the plus icon, so this control offers
                // no way to colour them separately.
                iconPlus.Color = value;
            }
        }

        static void ASTitleColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASTitleColor = (Color)newValue;
        }

        #endregion

        #region ASTitleFontFamily

        public static readonly BindableProperty ASTitleFontFamilyProperty =
            BindableProperty.Create(
                propertyName: nameof(ASTitleFontFamily),
                returnType: typeof(string),
                declaringType: typeof(AddStory),
                defaultValue: default(string),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASTitleFontFamilyChanged);

        public string ASTitleFontFamily
        {
            get { return (string)GetValue(ASTitleFontFamilyProperty); }
            set { SetValue(ASTitleFontFamilyProperty, value); lblTitle.FontFamily = value; }
        }

        static void ASTitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASTitleFontFamily = (string)newValue;
        }

        #endregion

        #region ASTitleFontSize

        public static readonly BindableProperty ASTitleFontSizeProperty =
            BindableProperty.Create(
                propertyName: nameof(ASTitleFontSize),
                returnType: typeof(double),
                declaringType: typeof(AddStory),
                defaultValue: default(double),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASTitleFontSizeChanged);

        /// <summary>
        /// The converter lets XAML give named sizes such as "Large" as well as plain numbers.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double ASTitleFontSize
        {
            get { return (double)GetValue(ASTitleFontSizeProperty); }
            set { SetValue(ASTitleFontSizeProperty, value); lblTitle.FontSize = value; }
        }

        static void ASTitleFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASTitleFontSize = (double)newValue;
        }

        #endregion

        #region ASTitleTextDecorations

        public static readonly BindableProperty ASTitleTextDecorationsProperty =
            BindableProperty.Create(
                propertyName: nameof(ASTitleTextDecorations),
                returnType: typeof(TextDecorations),
                declaringType: typeof(AddStory),
                defaultValue: default(TextDecorations),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASTitleTextDecorationsChanged);

        /// <summary>
        /// The converter lets XAML write decorations as text, such as "Underline" or
        /// "Strikethrough", instead of enum values.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations ASTitleTextDecorations
        {
            get { return (TextDecorations)GetValue(ASTitleTextDecorationsProperty); }
            set { SetValue(ASTitleTextDecorationsProperty, value); lblTitle.TextDecorations = value; }
        }

        static void ASTitleTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASTitleTextDecorations = (TextDecorations)newValue;
        }

        #endregion

        #region ASImageSource

        public static readonly BindableProperty ASImageSourceProperty =
            BindableProperty.Create(
                propertyName: nameof(ASImageSource),
                returnType: typeof(ImageSource),
                declaringType: typeof(AddStory),
                defaultValue: default(ImageSource),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASImageSourceChanged);

        public ImageSource ASImageSource
        {
            get { return (ImageSource)GetValue(ASImageSourceProperty); }
            // The source is handed to imgMain as is, so assigning null clears the image shown.
            set { SetValue(ASImageSourceProperty, value); imgMain.Source = value; }
        }

        static void ASImageSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASImageSource = (ImageSource)newValue;
        }

        #endregion

        #region ASImageWidth

        public static readonly BindableProperty ASImageWidthProperty =
            BindableProperty.Create(
                propertyName: nameof(ASImageWidth),
                returnType: typeof(double),
                declaringType: typeof(AddStory),
                defaultValue: default(double),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASImageWidthChanged);

        public double ASImageWidth
        {
            get { return (double)GetValue(ASImageWidthProperty); }
            // The width is requested on pvImageContainer, the frame around the image, not on
            // imgMain itself. ASImageHeight below works the same way for height.
            set { SetValue(ASImageWidthProperty, value); pvImageContainer.WidthRequest = value; }
        }

        static void ASImageWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASImageWidth = (double)newValue;
        }

        #endregion

        #region ASImageHeight

        public static readonly BindableProperty ASImageHeightProperty =
            BindableProperty.Create(
                propertyName: nameof(ASImageHeight),
                returnType: typeof(double),
                declaringType: typeof(AddStory),
                defaultValue: default(double),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASImageHeightChanged);

        public double ASImageHeight
        {
            get { return (double)GetValue(ASImageHeightProperty); }
            set { SetValue(ASImageHeightProperty, value); pvImageContainer.HeightRequest = value; }
        }

        static void ASImageHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASImageHeight = (double)newValue;
        }

        #endregion

        #region ASCommand

        public static readonly BindableProperty ASCommandProperty =
            BindableProperty.Create(
                propertyName: nameof(ASCommand),
                returnType: typeof(ICommand),
                declaringType: typeof(AddStory),
                defaultValue: default(ICommand),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASCommandChanged);

        /// <summary>
        /// Unlike the visual properties, ASCommand has no child to update. Its value is only read
        /// by the tap handler set up in the constructor.
        /// </summary>
        public ICommand ASCommand
        {
            get { return (ICommand)GetValue(ASCommandProperty); }
            set { SetValue(ASCommandProperty, value); }
        }

        /// <summary>
        /// Writing back here stores the value the property already holds, so this callback changes
        /// nothing visible. The new command takes effect on the next tap.
        /// </summary>
        static void ASCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASCommand = (ICommand)newValue;
        }

        #endregion

        #region ASCommandParameter

        public static readonly BindableProperty ASCommandParameterProperty =
            BindableProperty.Create(
                propertyName: nameof(ASCommandParameter),
                returnType: typeof(object),
                declaringType: typeof(AddStory),
                defaultValue: default(object),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ASCommandParameterChanged);

        /// <summary>
        /// The type is object, so any value, including null, can be handed to CanExecute and
        /// Execute unchanged.
        /// </summary>
        public object ASCommandParameter
        {
            get { return GetValue(ASCommandParameterProperty); }
            set { SetValue(ASCommandParameterProperty, value); }
        }

        /// <summary>
        /// Like ASCommandChanged, this writes back the value already stored. The tap handler picks
        /// up the new parameter on the next tap.
        /// </summary>
        static void ASCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AddStory)bindable).ASCommandParameter = newValue;
        }

        #endregion

    }
}
