/*
 * Implements a navigation header whose bindable properties pass their values on to child views
 * declared in the XAML half of the class: a back icon, back, close and menu buttons, a title label
 * and a splitter. Every property follows the same loop. A binding change fires its static
 * callback, which casts the new value and calls the property's setter. That setter stores the
 * value again and copies it to the child; storing an equal value raises no second change, so the
 * loop stops after one pass. A view handed in through ScrollViewRef sends its vertical offset to
 * ProcessScroll, which shows the splitter once content is scrolled away from the top.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavBar : StackLayout
    {
        /// <summary>
        /// Every property here uses TwoWay binding, so values the control sets itself, such as the
        /// splitter flag set by scrolling, flow back to a bound source. The change callback fires
        /// only when a value differs from the stored one, so a default value is never copied to the
        /// child until a different value arrives.
        /// </summary>
        public static readonly BindableProperty NBBackIconColorProperty =
       BindableProperty.Create(
           propertyName: "NBBackIconColor",
           returnType: typeof(Color),
           declaringType: typeof(NavBar),
           defaultValue: default(Color),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBBackIconColorChanged);

        public Color NBBackIconColor
        {
            get => (Color)GetValue(NBBackIconColorProperty);
            // When code sets this property, SetValue fires the change callback, which calls this
            // setter again. The nested SetValue stores an equal value and stops, so the icon color
            // is assigned twice with the same value.
            set
            {
                SetValue(NBBackIconColorProperty, value);
                iconBack.Color = value;
            }
        }

        /// <summary>
        /// Reached only when the stored value actually changes; the cast matches the returnType
        /// registered above.
        /// </summary>
        private static void NBBackIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBBackIconColor = (Color)newValue;
        }


        public static readonly BindableProperty NBCanGoBackProperty =
       BindableProperty.Create(
           propertyName: "NBCanGoBack",
           returnType: typeof(bool),
           declaringType: typeof(NavBar),
           defaultValue: default(bool),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBCanGoBackChanged);

        public bool NBCanGoBack
        {
            get => (bool)GetValue(NBCanGoBackProperty);
            set
            {
                SetValue(NBCanGoBackProperty, value);
                btnGoBack.IsVisible = value;
            }
        }

        private static void NBCanGoBackChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBCanGoBack = (bool)newValue;
        }


        public static readonly BindableProperty NBCanCloseProperty =
       BindableProperty.Create(
           propertyName: "NBCanClose",
           returnType: typeof(bool),
           declaringType: typeof(NavBar),
           defaultValue: default(bool),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBCanCloseChanged);

        public bool NBCanClose
        {
            get => (bool)GetValue(NBCanCloseProperty);
            set
            {
                SetValue(NBCanCloseProperty, value);
                btnClose.IsVisible = value;
            }
        }

        private static void NBCanCloseChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBCanClose = (bool)newValue;
        }


        public static readonly BindableProperty NBIsMenuProperty =
       BindableProperty.Create(
           propertyName: "NBIsMenu",
           returnType: typeof(bool),
           declaringType: typeof(NavBar),
           defaultValue: default(bool),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBIsMenuChanged);

        public bool NBIsMenu
        {
            get => (bool)GetValue(NBIsMenuProperty);
            set
            {
                SetValue(NBIsMenuProperty, value);
                btnMenu.IsVisible = value;
            }
        }

        private static void NBIsMenuChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBIsMenu = (bool)newValue;
        }


        public static readonly BindableProperty NBTitleProperty =
       BindableProperty.Create(
           propertyName: "NBTitle",
           returnType: typeof(string),
           declaringType: typeof(NavBar),
           defaultValue: default(string),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBTitleChanged);

        public string NBTitle
        {
            get => (string)GetValue(NBTitleProperty);
            set
            {
                SetValue(NBTitleProperty, value);
                lblTitle.Text = value;
            }
        }

        private static void NBTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBTitle = (string)newValue;
        }


        /// <summary>
        /// Unlike most properties here, the default is Transparent rather than the type default.
        /// Because defaults never reach the child, lblTitle keeps whatever color it already has
        /// until a different color is set.
        /// </summary>
        public static readonly BindableProperty NBTitleColorProperty =
       BindableProperty.Create(
           propertyName: "NBTitleColor",
           returnType: typeof(Color),
           declaringType: typeof(NavBar),
           defaultValue: Color.Transparent,
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBTitleColorChanged);

        public Color NBTitleColor
        {
            get => (Color)GetValue(NBTitleColorProperty);
            set
            {
                SetValue(NBTitleColorProperty, value);
                lblTitle.TextColor = value;
            }
        }

        private static void NBTitleColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBTitleColor = (Color)newValue;
        }


        public static readonly BindableProperty NBTitleFontFamilyProperty =
       BindableProperty.Create(
           propertyName: "NBTitleFontFamily",
           returnType: typeof(string),
           declaringType: typeof(NavBar),
           defaultValue: default(string),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBTitleFontFamilyChanged);

        public string NBTitleFontFamily
        {
            get => (string)GetValue(NBTitleFontFamilyProperty);
            set
            {
                SetValue(NBTitleFontFamilyProperty, value);
                lblTitle.FontFamily = value;
            }
        }

        private static void NBTitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBTitleFontFamily = (string)newValue;
        }


        public static readonly BindableProperty NBTitleFontSizeProperty =
        BindableProperty.Create(
            propertyName: "NBTitleFontSize",
            returnType: typeof(double),
            declaringType: typeof(NavBar),
            defaultValue: default(double),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: NBTitleFontSizeChanged);

        /// <summary>
        /// Lets XAML give the size as a named size such as Large as well as a plain number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double NBTitleFontSize
        {
            get => (double)GetValue(NBTitleFontSizeProperty);
            set
            {
                SetValue(NBTitleFontSizeProperty, value);
                lblTitle.FontSize = value;
            }
        }

        private static void NBTitleFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBTitleFontSize = (double)newValue;
        }


        public static readonly BindableProperty NBTitleTextDecorationsProperty =
       BindableProperty.Create(
           propertyName: "NBTitleTextDecorations",
           returnType: typeof(TextDecorations),
           declaringType: typeof(NavBar),
           defaultValue: TextDecorations.None,
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: NBTitleTextDecorationsChanged);

        /// <summary>
        /// Lets XAML write the decorations as text, such as Underline or Strikethrough, instead of
        /// naming enum values.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations NBTitleTextDecorations
        {
            get => (TextDecorations)GetValue(NBTitleTextDecorationsProperty);
            set
            {
                SetValue(NBTitleTextDecorationsProperty, value);
                lblTitle.TextDecorations = value;
            }
        }

        private static void NBTitleTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.NBTitleTextDecorations = (TextDecorations)newValue;
        }



        /// <summary>
        /// Set from outside through binding or from inside by ProcessScroll; in both cases the
        /// setter shows or hides the splitter child.
        /// </summary>
        public static readonly BindableProperty IsSplitterVisibleProperty =
      BindableProperty.Create(
          propertyName: "IsSplitterVisible",
          returnType: typeof(bool),
          declaringType: typeof(NavBar),
          defaultValue: default(bool),
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: IsSplitterVisibleChanged);

        public bool IsSplitterVisible
        {
            get => (bool)GetValue(IsSplitterVisibleProperty);
            set
            {
                SetValue(IsSplitterVisibleProperty, value);
                splitter.IsVisible = value;
            }
        }

        private static void IsSplitterVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            control.IsSplitterVisible = (bool)newValue;
        }



        /// <summary>
        /// Typed as object so any view can be bound. Only a ScrollView or a CollectionView gets a
        /// scroll handler; any other value, or null, is stored but wires nothing.
        /// </summary>
        public static readonly BindableProperty ScrollViewRefProperty =
       BindableProperty.Create(
           propertyName: "ScrollViewRef",
           returnType: typeof(object),
           declaringType: typeof(NavBar),
           defaultValue: default(object),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: ScrollViewRefChanged);

        public object ScrollViewRef
        {
            get => GetValue(ScrollViewRefProperty);
            set
            {
                SetValue(ScrollViewRefProperty, value);

                if (value != null)
                {
                    if (value is ScrollView sv)
                    {
                        // Removing before adding keeps exactly one handler. Setting this from code
                        // runs the setter twice, once nested inside the change callback and once
                        // here, and the same view may also be assigned again. Without the removal,
                        // each Scrolled event would call ProcessScroll two or more times.
                        sv.Scrolled -= SV_Scrolled;
                        sv.Scrolled += SV_Scrolled;
                    }
                    else if (value is CollectionView cv)
                    {
                        cv.Scrolled -= CV_Scrolled;
                        cv.Scrolled += CV_Scrolled;
                    }
                }
            }
        }

        

        /// <summary>
        /// Runs only when the reference changes, so it is the one place where the previous view is
        /// known and can be detached before the setter attaches to the new one.
        /// </summary>
        private static void ScrollViewRefChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavBar)bindable;
            // The view it leaves stops driving the splitter.
            if (oldValue is ScrollView oldSv)
                oldSv.Scrolled -= control.SV_Scrolled;
            else if (oldValue is CollectionView oldCv)
                oldCv.Scrolled -= control.CV_Scrolled;
            control.ScrollViewRef = newValue;
        }

        public NavBar()
        {
            // Must run before the setters below, since each setter writes to child views that
            // InitializeComponent creates.
            InitializeComponent();
            // NBCanGoBack differs from its false default, so its callback fires. NBCanClose and
            // NBIsMenu equal their defaults, so no callback fires, and only the direct child
            // assignment inside each setter hides those buttons.
            NBCanGoBack = true;
            NBCanClose = false;
            NBIsMenu = false;
        }

        ~NavBar() 
        {
            // Detaches the handler from whichever view ScrollViewRef holds at this point, matching
            // the attachment made in the setter.
            if (ScrollViewRef != null)
            {
                if (ScrollViewRef is ScrollView sv)
                {
                    sv.Scrolled -= SV_Scrolled;
                }
                else if (ScrollViewRef is CollectionView cv)
                {
                    cv.Scrolled -= CV_Scrolled;
                }
            }
        }

        /// <summary>
        /// A ScrollView reports its position as ScrollY, while the CollectionView handler below
        /// reads VerticalOffset; both end in the same ProcessScroll logic.
        /// </summary>
        private void SV_Scrolled(object sender, ScrolledEventArgs e)
        {
            ProcessScroll(e.ScrollY);
        }

        private void CV_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            ProcessScroll(e.VerticalOffset);
        }

        /// <summary>
        /// For example, an offset of 12.5 sets IsSplitterVisible to true, and a return to 0 sets it
        /// to false; a negative offset also hides the splitter. Because the property setter is
        /// used, splitter.IsVisible is assigned on every scroll event. The bindable value, and any
        /// bound source, changes only when visibility flips.
        /// </summary>
        private void ProcessScroll(double scroll)
        {
            if (scroll > 0)
                IsSplitterVisible = true;
            else
                IsSplitterVisible = false;
        }
    }
}
