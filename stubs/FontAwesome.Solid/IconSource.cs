// Stand-in for FontAwesome.Solid's IconSource: a FontImageSource whose glyph is the icon's name;
// no font draws it.
using Xamarin.Forms;

namespace FontAwesome.Solid
{
    public enum Icon
    {
        AddressCard,
        AngleLeft,
        Bars,
        Check,
        Cog,
        ExclamationCircle,
        ExclamationTriangle,
        Eye,
        Heart,
        Info,
        Language,
        PaintBrush,
        Play,
        PlusCircle,
        Question,
        WindowClose
    }

    public class IconSource : FontImageSource
    {
        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(Icon), typeof(IconSource), Icon.Check,
                propertyChanged: (bindable, oldValue, newValue) => ((IconSource)bindable).Glyph = newValue.ToString());

        /// <summary>
        /// Sets the glyph for the default Check, which raises no propertyChanged; the real
        /// package's glyph is a font character, not this name.
        /// </summary>
        public IconSource() => Glyph = Icon.ToString();

        public Icon Icon
        {
            get => (Icon)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
    }
}
