/*
 * Provides a reusable form field that stacks a title label, a text box (eInput) and a bottom line
 * (bvBottomLine), and exposes their look and content as bindable properties. Each property follows
 * the same pattern: a BindableProperty whose change callback casts the owner and calls the CLR
 * setter, and that setter stores the value and copies it to the matching child control. So whether
 * a value arrives through XAML, a binding or code, it ends up on the child control. Focus events
 * on the text box recolor the title and line and slide the title sideways, then undo both when
 * focus leaves.
 */
using System.Linq;
using ZalriVo.DeviceCheck.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidEntry : StackLayout
    {
        /// <summary>
        /// Holds the title label's color captured when the text box gains focus, so that
        /// EInput_Unfocused can put it back after the focus color has been applied.
        /// </summary>
        Color _previousColor;

        /// <summary>
        /// Changes reach VETitleChanged, which calls the CLR setter. That setter calls SetValue
        /// again with the value already stored, which raises no second change, so the round trip
        /// stops after one pass.
        /// </summary>
        public static readonly BindableProperty VETitleProperty = BindableProperty.Create(
         propertyName: nameof(VETitle),
         returnType: typeof(string),
         declaringType: typeof(ValidEntry),
         defaultValue: null,
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: VETitleChanged);

        /// <summary>
        /// Writes the text into lblTitle on both paths: directly when the setter is called from
        /// code, and again when the callback re-enters the setter.
        /// </summary>
        public string VETitle
        {
            get => (string)GetValue(VETitleProperty);
            set
            {
                SetValue(VETitleProperty, value);
                lblTitle.Text = value;
            }
        }
        /// <summary>
        /// Every change callback in this class does the same thing: it casts the bindable to
        /// ValidEntry and assigns the new value through the CLR property.
        /// </summary>
        private static void VETitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VETitle = (string)newValue;
        }

        /// <summary>
        /// Defaults to Transparent. Until a color is set, the title text and bottom line get no
        /// visible color from this property.
        /// </summary>
        public static readonly BindableProperty VETitleColorProperty = BindableProperty.Create(
            propertyName: nameof(VETitleColor),
            returnType: typeof(Color),
            declaringType: typeof(ValidEntry),
            defaultValue: Color.Transparent,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VETitleColorChanged);

        /// <summary>
        /// One color drives two children, the title text and the bottom line, so they stay in step.
        /// The focus handlers override both for the time the box has focus.
        /// </summary>
        public Color VETitleColor
        {
            get => (Color)GetValue(VETitleColorProperty);
            set
            {
                SetValue(VETitleColorProperty, value);
                lblTitle.TextColor = value;
                bvBottomLine.Color = value;
            }
        }
        /// <summary>
        /// Routes bound color changes through the setter so the label and the line are both
        /// updated, not only the stored value.
        /// </summary>
        private static void VETitleColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VETitleColor = (Color)newValue;
        }

        public static readonly BindableProperty VETitleFontFamilyProperty = BindableProperty.Create(
            propertyName: nameof(VETitleFontFamily),
            returnType: typeof(string),
            declaringType: typeof(ValidEntry),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VETitleFontFamilyChanged);

        public string VETitleFontFamily
        {
            get => (string)GetValue(VETitleFontFamilyProperty);
            set
            {
                SetValue(VETitleFontFamilyProperty, value);
                lblTitle.FontFamily = value;
            }
        }
        private static void VETitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VETitleFontFamily = (string)newValue;
        }

        public static readonly BindableProperty VETitleFontSizeProperty = BindableProperty.Create(
            propertyName: nameof(VETitleFontSize),
            returnType: typeof(double),
            declaringType: typeof(ValidEntry),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VETitleFontSizeChanged);
        /// <summary>
        /// FontSizeConverter lets XAML give either a number or a named size such as Large for this
        /// property.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double VETitleFontSize
        {
            get => (double)GetValue(VETitleFontSizeProperty);
            set
            {
                SetValue(VETitleFontSizeProperty, value);
                lblTitle.FontSize = value;
            }
        }
        private static void VETitleFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VETitleFontSize = (double)newValue;
        }

        public static readonly BindableProperty VETitleTextDecorationsProperty = BindableProperty.Create(
            propertyName: nameof(VETitleTextDecorations),
            returnType: typeof(TextDecorations),
            declaringType: typeof(ValidEntry),
            defaultValue: TextDecorations.None,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VETitleTextDecorationsChanged);
        /// <summary>
        /// TextDecorationConverter lets XAML write decorations as text, for example Underline or
        /// Strikethrough, instead of enum code.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations VETitleTextDecorations
        {
            get => (TextDecorations)GetValue(VETitleTextDecorationsProperty);
            set
            {
                SetValue(VETitleTextDecorationsProperty, value);
                lblTitle.TextDecorations = value;
            }
        }
        private static void VETitleTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VETitleTextDecorations = (TextDecorations)newValue;
        }

        /// <summary>
        /// The mask is not applied to the text directly. It is handed to a MaskedBehavior attached
        /// to eInput.
        /// </summary>
        public static readonly BindableProperty VEMaskProperty = BindableProperty.Create(
            propertyName: nameof(VEMask),
            returnType: typeof(string),
            declaringType: typeof(ValidEntry),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VEMaskChanged);

        public string VEMask
        {
            get => (string)GetValue(VEMaskProperty);
            // Each assignment replaces the text box's MaskedBehavior with one that holds the given
            // mask.
            set
            {
                SetValue(VEMaskProperty, value);
                // ToList copies the matches first, because removing items from Behaviors while
                // enumerating it would change the collection during the loop. Removing every match
                // means only one mask behavior is active after each assignment.
                foreach (var oldMask in eInput.Behaviors.OfType<MaskedBehavior>().ToList())
                    eInput.Behaviors.Remove(oldMask);
                // A new behavior is added even when the value is null, so clearing the mask still
                // leaves a MaskedBehavior attached, holding a null Mask.
                eInput.Behaviors.Add(new MaskedBehavior { Mask = value });
            }
        }
        private static void VEMaskChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VEMask = (string)newValue;
        }

        /// <summary>
        /// Maps straight to eInput.IsPassword. When true, the platform hides the typed characters.
        /// </summary>
        public static readonly BindableProperty VEIsPasswordProperty = BindableProperty.Create(
            propertyName: nameof(VEIsPassword),
            returnType: typeof(bool),
            declaringType: typeof(ValidEntry),
            defaultValue: default(bool),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VEIsPasswordChanged);

        public bool VEIsPassword
        {
            get => (bool)GetValue(VEIsPasswordProperty);
            set
            {
                SetValue(VEIsPasswordProperty, value);
                eInput.IsPassword = value;
            }
        }
        private static void VEIsPasswordChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VEIsPassword = (bool)newValue;
        }

        /// <summary>
        /// The text shown in the text box. Two-way is only the default binding mode of this
        /// property; the shown code copies values into eInput.Text but never reads them back.
        /// </summary>
        public static readonly BindableProperty VEEntryProperty = BindableProperty.Create(
            propertyName: nameof(VEEntry),
            returnType: typeof(string),
            declaringType: typeof(ValidEntry),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VEEntryChanged);

        /// <summary>
        /// Assigning here overwrites whatever is in eInput, including text the user has typed.
        /// </summary>
        public string VEEntry
        {
            get => (string)GetValue(VEEntryProperty);
            set
            {
                SetValue(VEEntryProperty, value);
                eInput.Text = value;
            }
        }
        private static void VEEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VEEntry = (string)newValue;
        }

        public static readonly BindableProperty VEEntryColorProperty = BindableProperty.Create(
           propertyName: nameof(VEEntryColor),
           returnType: typeof(Color),
           declaringType: typeof(ValidEntry),
           defaultValue: Color.Transparent,
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: VEEntryColorChanged);

        public Color VEEntryColor
        {
            get => (Color)GetValue(VEEntryColorProperty);
            set
            {
                SetValue(VEEntryColorProperty, value);
                eInput.TextColor = value;
            }
        }
        private static void VEEntryColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VEEntryColor = (Color)newValue;
        }

        public static readonly BindableProperty VEEntryFontFamilyProperty = BindableProperty.Create(
            propertyName: nameof(VEEntryFontFamily),
           returnType: typeof(string),
           declaringType: typeof(ValidEntry),
           defaultValue: null,
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: VEEntryFontFamilyChanged);

        public string VEEntryFontFamily
        {
            get => (string)GetValue(VEEntryFontFamilyProperty);
            set
            {
                SetValue(VEEntryFontFamilyProperty, value);
                eInput.FontFamily = value;
            }
        }
        private static void VEEntryFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VEEntryFontFamily = (string)newValue;
        }

        public static readonly BindableProperty VEEntryFontSizeProperty = BindableProperty.Create(
          propertyName: nameof(VEEntryFontSize),
          returnType: typeof(double),
          declaringType: typeof(ValidEntry),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: VEEntryFontSizeChanged);
        [TypeConverter(typeof(FontSizeConverter))]
        public double VEEntryFontSize
        {
            get => (double)GetValue(VEEntryFontSizeProperty);
            set
            {
                SetValue(VEEntryFontSizeProperty, value);
                eInput.FontSize = value;
            }
        }
        private static void VEEntryFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VEEntryFontSize = (double)newValue;
        }

        /// <summary>
        /// Defaults to null, so until a keyboard is set, eInput keeps the keyboard it got from its
        /// markup.
        /// </summary>
        public static readonly BindableProperty VEKeyboardProperty = BindableProperty.Create(
            propertyName: nameof(VEKeyboard),
            returnType: typeof(Keyboard),
            declaringType: typeof(ValidEntry),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: VEKeyboardChanged);

        public Keyboard VEKeyboard
        {
            get => (Keyboard)GetValue(VEKeyboardProperty);
            set
            {
                SetValue(VEKeyboardProperty, value);
                this.eInput.Keyboard = value;
            }
        }
        private static void VEKeyboardChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ValidEntry)bindable;
            control.VEKeyboard = (Keyboard)newValue;
        }

        /// <summary>
        /// InitializeComponent must run before anything else, because it creates lblTitle, eInput
        /// and bvBottomLine, which every setter and handler here uses.
        /// </summary>
        public ValidEntry()
        {
            InitializeComponent();

            // Subscribes for the life of the control and never unsubscribes; the handlers touch
            // only this control's own children.
            this.eInput.Focused += EInput_Focused;
            this.eInput.Unfocused += EInput_Unfocused;
        }

        /// <summary>
        /// Runs when the text box gains focus: it saves the current title color, then switches to
        /// the highlight color and slides the title.
        /// </summary>
        private void EInput_Focused(object sender, FocusEventArgs e)
        {
            // Reads the label's actual color rather than VETitleColor, so the color restored later
            // is whatever was on screen at the moment of focus.
            _previousColor = this.lblTitle.TextColor;
            // The key BackgroundColorButton must exist in the application resources. The indexer
            // is a dictionary lookup, so a missing key fails here at focus time.
            Move((Color)Application.Current.Resources["BackgroundColorButton"], true);
        }

        /// <summary>
        /// Undoes the focus look: restores the saved color and moves the title back to its home
        /// position.
        /// </summary>
        private void EInput_Unfocused(object sender, FocusEventArgs e)
        {
            // If focus is lost without a prior Focused event, _previousColor still holds the
            // default Color value.
            Move(this._previousColor, false);
        }

        /// <summary>
        /// An async void method: callers continue at once and do not wait for the animation to
        /// finish. The colors change instantly, and only the title's position is animated.
        /// </summary>
        async void Move(Color color, bool isFocus)
        {
            // The label and line are recolored before the await, so the color switch is visible on
            // the same frame as the event.
            this.lblTitle.TextColor = color;
            this.bvBottomLine.Color = color;

            // The position comes from isFocus alone, not from the current translation, so repeated
            // calls with the same flag move the title to the same spot.
            if (isFocus)
            {
                // Slides the title 20 units to the right over 200 ms at constant speed. The
                // vertical position stays at 0.
                await this.lblTitle.TranslateTo(20, 0, 200, Easing.Linear);
            }
            else
            {
                // Returns the title to translation (0, 0), its layout position, over the same 200
                // ms, so leaving the box mirrors entering it.
                await this.lblTitle.TranslateTo(0, 0, 200, Easing.Linear);
            }
        }
    }
}
