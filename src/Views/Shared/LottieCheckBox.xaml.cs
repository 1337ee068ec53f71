/*
 * A checkbox control that draws a Lottie animation inside a PancakeView next to a label. Each
 * bindable property has a CLR setter that stores the value and then pushes it to the label or the
 * animation. Its changed callback routes binding and style updates back through that same setter.
 * A tap on the view or on the animation flips the checked state. The animation then plays one
 * frame range for checked and another for unchecked.
 */
using System;
using ZalriVo.DeviceCheck.Services;
using Lottie.Forms;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LottieCheckBox : PancakeView
    {
        /// <summary>
        /// Created two-way, so a flip made by a tap flows back to a bound source. The changed
        /// callback runs only when the stored value really differs.
        /// </summary>
        public static readonly BindableProperty LCBIsCheckedProperty = BindableProperty.Create(nameof(LCBIsChecked), typeof(bool), typeof(LottieCheckBox), null, BindingMode.TwoWay, null, LCBIsCheckedChanged);
        public static readonly BindableProperty LCBTextProperty = BindableProperty.Create(nameof(LCBText), typeof(string), typeof(LottieCheckBox), null, BindingMode.TwoWay, null, LCBTextChanged);
        public static readonly BindableProperty LCBTextColorProperty = BindableProperty.Create(nameof(LCBTextColor), typeof(Color), typeof(LottieCheckBox), Color.Transparent, BindingMode.TwoWay, null, LCBTextColorChanged);
        public static readonly BindableProperty LCBTextFontFamilyProperty = BindableProperty.Create(nameof(LCBTextFontFamily), typeof(string), typeof(LottieCheckBox), null, BindingMode.TwoWay, null, LCBTextFontFamilyChanged);
        public static readonly BindableProperty LCBTextFontSizeProperty = BindableProperty.Create(nameof(LCBTextFontSize), typeof(double), typeof(LottieCheckBox), null, BindingMode.TwoWay, null, LCBTextFontSizeChanged);
        public static readonly BindableProperty LCBTextTextDecorationsProperty = BindableProperty.Create(nameof(LCBTextTextDecorations), typeof(TextDecorations), typeof(LottieCheckBox), TextDecorations.None, BindingMode.TwoWay, null, LCBTextTextDecorationsChanged);

        #region Props

        public bool LCBIsChecked
        {
            get => (bool)GetValue(LCBIsCheckedProperty);
            // SetValue raises LCBIsCheckedChanged when the value differs, and that callback calls
            // this setter again. The second SetValue sees an equal value and raises nothing, so
            // the loop stops after one extra pass.
            set
            {
                SetValue(LCBIsCheckedProperty, value);
                // The animation is restarted on every pass through this setter, including a set to
                // the same value.
                AnimateBox();
            }
        }

        /// <summary>
        /// A bound or styled value lands here without passing through the CLR setter, so the
        /// callback calls the setter to keep the animation in step.
        /// </summary>
        static void LCBIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LottieCheckBox)bindable).LCBIsChecked = (bool)newValue;
        }

        public string LCBText
        {
            get => (string)GetValue(LCBTextProperty);
            // This pattern repeats for every text property: store the value, then copy it to the
            // label built by InitializeComponent.
            set
            {
                SetValue(LCBTextProperty, value);
                label.Text = value;
            }
        }

        static void LCBTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LottieCheckBox)bindable).LCBText = (string)newValue;
        }

        public Color LCBTextColor
        {
            get => (Color)GetValue(LCBTextColorProperty);
            set
            {
                SetValue(LCBTextColorProperty, value);
                label.TextColor = value;
            }
        }

        static void LCBTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LottieCheckBox)bindable).LCBTextColor = (Color)newValue;
        }

        public string LCBTextFontFamily
        {
            get => (string)GetValue(LCBTextFontFamilyProperty);
            set
            {
                SetValue(LCBTextFontFamilyProperty, value);
                label.FontFamily = value;
            }
        }

        static void LCBTextFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LottieCheckBox)bindable).LCBTextFontFamily = (string)newValue;
        }

        /// <summary>
        /// With this converter, XAML can give a named font size as well as a number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double LCBTextFontSize
        {
            get => (double)GetValue(LCBTextFontSizeProperty);
            set
            {
                SetValue(LCBTextFontSizeProperty, value);
                label.FontSize = value;
            }
        }

        static void LCBTextFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LottieCheckBox)bindable).LCBTextFontSize = (double)newValue;
        }

        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations LCBTextTextDecorations
        {
            get => (TextDecorations)GetValue(LCBTextTextDecorationsProperty);
            set
            {
                SetValue(LCBTextTextDecorationsProperty, value);
                label.TextDecorations = value;
            }
        }

        static void LCBTextTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LottieCheckBox)bindable).LCBTextTextDecorations = (TextDecorations)newValue;
        }

        #endregion

        public LottieCheckBox()
        {
            InitializeComponent();

            // With an embedded-resource source, the Animation strings below are resource names
            // rather than file paths.
            anim.AnimationSource = AnimationSource.EmbeddedResource;

            // The theme is read once here, so a later theme change does not swap the animation
            // file. The light theme selects the light file and any other value the dark one.
            if (SettingService.ThemeType == (int)Themes.Light)
            {
                anim.Animation = "Resources.LottieAnims.checkLight.json";
            }
            else
            {
                anim.Animation = "Resources.LottieAnims.checkDark.json";
            }

            // A tap anywhere on the PancakeView toggles the state, not only a tap on the animation
            // itself.
            var tgr = new TapGestureRecognizer();
            tgr.Command = new Command(() => SimulateClick());
            GestureRecognizers.Add(tgr);

            // The animation's own Clicked event is wired as well, so a tap the animation handles
            // still toggles the state.
            anim.Clicked += (object obj, EventArgs eventArgs) => SimulateClick();

            // Plays the range for the initial state, which is unchecked unless a value has already
            // been set.
            AnimateBox();
        }

        void SimulateClick()
        {
            // Going through the property setter lets the two-way binding send the new state back
            // to its source.
            LCBIsChecked = !LCBIsChecked;
            AnimateBox();
        }

        void AnimateBox()
        {
            // A checked state plays frames 20 to 75 and an unchecked state plays frames 95 to 150.
            // Each call restarts the chosen range from its first frame.
            if (LCBIsChecked)
            {
                anim.PlayMinAndMaxFrame(20, 75);
            }
            else
            {
                anim.PlayMinAndMaxFrame(95, 150);
            }
        }
    }
}
