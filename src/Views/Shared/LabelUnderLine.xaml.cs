/*
 * A tappable control that shows one text label above a separate border element, and it exposes
 * bindable properties that push their values onto those child elements. Each property works in two
 * steps. A binding or XAML assignment changes the stored value and fires the changed callback, and
 * that callback assigns the CLR property, whose setter copies the value onto lblText or pvBorder.
 * A direct CLR assignment runs the same setter. Taps run a bound command, and a selected flag
 * switches the control into a "Selected" visual state.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelUnderLine : Controls.SelectablePancakeView
    {
        /// <summary>
        /// Declaring the changed callback is what keeps lblText in sync when the value comes from a
        /// binding, because a binding calls SetValue and never runs the CLR setter.
        /// </summary>
        public static readonly BindableProperty LULTextProperty = BindableProperty.Create(nameof(LULText), typeof(string),
                typeof(LabelUnderLine), default(string), propertyChanged: LULTextChanged);
        public string LULText
        {
            get => (string)GetValue(LULTextProperty);
            set
            {
                // In the callback path this stores a value equal to the current one, so no second
                // change notification fires and the callback does not loop.
                SetValue(LULTextProperty, value);
                lblText.Text = value;
            }
        }
        /// <summary>
        /// All the changed callbacks follow this pattern: cast to the control and route the new
        /// value through the CLR setter, so the child element is updated in one place.
        /// </summary>
        static void LULTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULText = (string)newValue;
        }

        /// <summary>
        /// Color drives lblText.TextColor, and its default is Transparent, so text is invisible
        /// until a color is set.
        /// </summary>
        public static readonly BindableProperty LULTextColorProperty = BindableProperty.Create(nameof(LULTextColor), typeof(Color),
                typeof(LabelUnderLine), Color.Transparent, propertyChanged: LULTextColorChanged);
        public Color LULTextColor
        {
            get => (Color)GetValue(LULTextColorProperty);
            set
            {
                SetValue(LULTextColorProperty, value);
                lblText.TextColor = value;
            }
        }
        static void LULTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULTextColor = (Color)newValue;
        }

        public static readonly BindableProperty LULTextFontFamilyProperty = BindableProperty.Create(nameof(LULTextFontFamily), typeof(string),
                typeof(LabelUnderLine), default(string), propertyChanged: LULTextFontFamilyChanged);
        public string LULTextFontFamily
        {
            get => (string)GetValue(LULTextFontFamilyProperty);
            set
            {
                SetValue(LULTextFontFamilyProperty, value);
                lblText.FontFamily = value;
            }
        }
        static void LULTextFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULTextFontFamily = (string)newValue;
        }

        public static readonly BindableProperty LULTextFontSizeProperty = BindableProperty.Create(nameof(LULTextFontSize), typeof(double),
            typeof(LabelUnderLine), null, propertyChanged: LULTextFontSizeChanged);

        /// <summary>
        /// FontSizeConverter lets XAML give either a number or a named size for this property.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double LULTextFontSize
        {
            get => (double)GetValue(LULTextFontSizeProperty);
            set
            {
                SetValue(LULTextFontSizeProperty, value);
                lblText.FontSize = value;
            }
        }
        static void LULTextFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULTextFontSize = (double)newValue;
        }

        public static readonly BindableProperty LULTextTextDecorationsProperty = BindableProperty.Create(nameof(LULTextTextDecorations), typeof(TextDecorations),
                typeof(LabelUnderLine), default(TextDecorations), propertyChanged: LULTextTextDecorationsChanged);

        /// <summary>
        /// TextDecorationConverter lets XAML give text such as "Underline" instead of an enum
        /// value.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations LULTextTextDecorations
        {
            get => (TextDecorations)GetValue(LULTextTextDecorationsProperty);
            set
            {
                SetValue(LULTextTextDecorationsProperty, value);
                lblText.TextDecorations = value;
            }
        }
        static void LULTextTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULTextTextDecorations = (TextDecorations)newValue;
        }

        /// <summary>
        /// The border's size, shape and color go to pvBorder, the element under the text, and not
        /// to lblText. This value becomes its HeightRequest, so it sets the line's thickness.
        /// </summary>
        public static readonly BindableProperty LULBorderHeightProperty = BindableProperty.Create(nameof(LULBorderHeight), typeof(double),
                typeof(LabelUnderLine), null, propertyChanged: LULBorderHeightChanged);
        public double LULBorderHeight
        {
            get => (double)GetValue(LULBorderHeightProperty);
            set
            {
                SetValue(LULBorderHeightProperty, value);
                pvBorder.HeightRequest = value;
            }
        }
        static void LULBorderHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULBorderHeight = (double)newValue;
        }

        /// <summary>
        /// Becomes pvBorder.CornerRadius, which rounds the ends of the border element.
        /// </summary>
        public static readonly BindableProperty LULBorderCornerProperty = BindableProperty.Create(nameof(LULBorderCorner), typeof(double),
          typeof(LabelUnderLine), null, propertyChanged: LULBorderCornerChanged);
        public double LULBorderCorner
        {
            get => (double)GetValue(LULBorderCornerProperty);
            set
            {
                SetValue(LULBorderCornerProperty, value);
                pvBorder.CornerRadius = value;
            }
        }
        static void LULBorderCornerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULBorderCorner = (double)newValue;
        }

        /// <summary>
        /// Becomes pvBorder.BackgroundColor, so this is the fill color of the border element.
        /// </summary>
        public static readonly BindableProperty LULBorderColorProperty = BindableProperty.Create(nameof(LULBorderColor), typeof(Color),
        typeof(LabelUnderLine), null, propertyChanged: LULBorderColorChanged);
        public Color LULBorderColor
        {
            get => (Color)GetValue(LULBorderColorProperty);
            set
            {
                SetValue(LULBorderColorProperty, value);
                pvBorder.BackgroundColor = value;
            }
        }
        static void LULBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULBorderColor = (Color)newValue;
        }

        public static readonly BindableProperty LULSelectedProperty = BindableProperty.Create(nameof(LULSelected), typeof(bool),
        typeof(LabelUnderLine), null, propertyChanged: LULSelectedChanged);

        /// <summary>
        /// Latch set the first time LULSelected becomes true. It is not reset anywhere in this
        /// class.
        /// </summary>
        private bool _selectedAlready;
        public bool LULSelected
        {
            get => (bool)GetValue(LULSelectedProperty);
            set
            {
                SetValue(LULSelectedProperty, value);
                // The control enters the "Selected" visual state only once. Setting false later,
                // or true again, leaves the visual state as it is.
                if (value && !_selectedAlready)
                {
                    _selectedAlready = true;
                    VisualStateManager.GoToState(this, "Selected");
                }
            }
        }
        static void LULSelectedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULSelected = (bool)newValue;
        }

        /// <summary>
        /// Unlike the text and border properties, the command is not copied to any child. The tap
        /// handler built in the constructor reads it when a tap occurs, so changing it later takes
        /// effect on the next tap.
        /// </summary>
        public static readonly BindableProperty LULCommandProperty = BindableProperty.Create(nameof(LULCommand), typeof(ICommand),
                typeof(LabelUnderLine), default(ICommand), propertyChanged: LULCommandChanged);
        public ICommand LULCommand
        {
            get => (ICommand)GetValue(LULCommandProperty);
            set => SetValue(LULCommandProperty, value);
        }
        static void LULCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULCommand = (ICommand)newValue;

        }

        /// <summary>
        /// Passed to both CanExecute and Execute of LULCommand. It may be null.
        /// </summary>
        public static readonly BindableProperty LULCommandParameterProperty = BindableProperty.Create(nameof(LULCommandParameter), typeof(object),
                typeof(LabelUnderLine), default(object), propertyChanged: LULCommandParameterChanged);
        public object LULCommandParameter
        {
            get => GetValue(LULCommandParameterProperty);
            set => SetValue(LULCommandParameterProperty, value);
        }

        static void LULCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LabelUnderLine cn = (LabelUnderLine)bindable;
            cn.LULCommandParameter = newValue;

        }

        public LabelUnderLine()
        {
            // Builds lblText and pvBorder from the XAML. Every visual setter writes to these
            // elements, so this has to run before any property is applied to them.
            InitializeComponent();

            // The recognizer is attached to the whole control, so a tap on the label or the border
            // both trigger it.
            TapGestureRecognizer tgr = new TapGestureRecognizer();
            tgr.Command = new Command(() =>
            {
                // If no command is bound, the null-conditional yields null, which is not true, so
                // the tap does nothing. A command whose CanExecute returns false is skipped the
                // same way.
                if (LULCommand?.CanExecute(LULCommandParameter) == true)
                    LULCommand.Execute(LULCommandParameter);
            });

            this.GestureRecognizers.Add(tgr);
        }
    }
}
