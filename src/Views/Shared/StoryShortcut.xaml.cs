/*
 * A tappable card that shows a background image, a main image and a title label, each configured
 * through bindable properties. Every property follows one pattern: a BindableProperty whose
 * propertyChanged callback calls the CLR setter, which stores the value with SetValue and then
 * copies it onto a named child from the XAML (imgBackground, pvContainer, alContainer,
 * pvImageContainer, imgMain or lblTitle). The command and its parameter are not copied onto any
 * child; the tap handler set up in the constructor reads both when the card is tapped.
 */
using System.Windows.Input;

using FFImageLoading.Forms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StoryShortcut
	{
		/// <summary>
		/// InitializeComponent must run first, because the named children that every property
		/// setter writes to are created by it.
		/// </summary>
		public StoryShortcut()
		{
			InitializeComponent();
			// The recognizer is added to this control's own GestureRecognizers, so a tap anywhere
			// on the card triggers it. It reads SSCommand at tap time, so rebinding the command
			// needs no re-wiring here.
			var tap = new TapGestureRecognizer();
			tap.Command = new Command(() =>
			{
				// CanExecute is checked with SSCommandParameter, the value Execute receives. A null
				// SSCommand makes the tap do nothing.
				if (SSCommand?.CanExecute(SSCommandParameter) == true)
				{
					SSCommand.Execute(SSCommandParameter);
				}
			});
			GestureRecognizers.Add(tap);

		}

		/// <summary>
		/// Trace of the shared pattern: a binding sets the value through SetValue, so this callback
		/// fires and calls the CLR setter. That setter calls SetValue again with the same value,
		/// which raises no second change, and then assigns the child. The default value does not
		/// invoke the callback, so each child keeps its XAML value until the property is first set.
		/// </summary>
		public static readonly BindableProperty SSBackgroundImageSourceProperty =
		   BindableProperty.Create(
			nameof(SSBackgroundImageSource),
			typeof(ImageSource),
			typeof(StoryShortcut),
			default(ImageSource),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSBackgroundImageSourceChanged);

		public ImageSource SSBackgroundImageSource
		{
			get { return (ImageSource)GetValue(SSBackgroundImageSourceProperty); }
			set
			{
				SetValue(SSBackgroundImageSourceProperty, value);
				// A value set through the CLR setter reaches this line twice: once directly, and
				// once through the change callback that the first SetValue raises.
				imgBackground.Source = value;
			}
		}

		/// <summary>
		/// Bindings and styles write the stored value without calling the CLR setter, so this
		/// callback is the path by which they reach imgBackground.
		/// </summary>
		static void SSBackgroundImageSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSBackgroundImageSource = (ImageSource)newValue;
		}

		/// <summary>
		/// Rounds the outer container pvContainer, not the main image's frame, which SSImageCorner
		/// controls.
		/// </summary>
		public static readonly BindableProperty SSBackgroundCornerProperty =
			BindableProperty.Create(
			nameof(SSBackgroundCorner),
			typeof(double),
			typeof(StoryShortcut),
			default(double),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSBackgroundCornerChanged);

		public double SSBackgroundCorner
		{
			get { return (double)GetValue(SSBackgroundCornerProperty); }
			set
			{
				SetValue(SSBackgroundCornerProperty, value);
				pvContainer.CornerRadius = value;
			}
		}

		static void SSBackgroundCornerChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSBackgroundCorner = (double)newValue;
		}

		/// <summary>
		/// Sizes alContainer rather than the control itself. The card's overall size comes from
		/// that container's request.
		/// </summary>
		public static readonly BindableProperty SSWidthProperty =
			BindableProperty.Create(
			nameof(SSWidth),
			typeof(double),
			typeof(StoryShortcut),
			default(double),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSWidthChanged);

		public double SSWidth
		{
			get { return (double)GetValue(SSWidthProperty); }
			set
			{
				SetValue(SSWidthProperty, value);
				// Once set, an explicit 0 is forwarded as a zero-width request. This differs from
				// the child's own unset request of -1.
				alContainer.WidthRequest = value;
			}
		}

		public static readonly BindableProperty SSHeightProperty =
			BindableProperty.Create(
			nameof(SSHeight),
			typeof(double),
			typeof(StoryShortcut),
			default(double),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSHeightChanged);

		/// <summary>
		/// Paired with SSWidth. Both go to alContainer, so each can be set without the other.
		/// </summary>
		public double SSHeight
		{
			get { return (double)GetValue(SSHeightProperty); }
			set
			{
				SetValue(SSHeightProperty, value);
				alContainer.HeightRequest = value;
			}
		}

		/// <summary>
		/// Kept separate from the width callback, so a height change touches only HeightRequest.
		/// </summary>
		static void SSHeightChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSHeight = (double)newValue;
		}

		static void SSWidthChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSWidth = (double)newValue;
		}

		/// <summary>
		/// Applies to pvImageContainer, the frame around imgMain, independently of the outer corner
		/// radius.
		/// </summary>
		public static readonly BindableProperty SSImageCornerProperty =
			BindableProperty.Create(
			nameof(SSImageCorner),
			typeof(double),
			typeof(StoryShortcut),
			default(double),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSImageCornerChanged);

		public double SSImageCorner
		{
			get { return (double)GetValue(SSImageCornerProperty); }
			set
			{
				SetValue(SSImageCornerProperty, value);
				pvImageContainer.CornerRadius = value;
			}
		}

		static void SSImageCornerChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSImageCorner = (double)newValue;
		}

		/// <summary>
		/// The foreground image. It is sized separately by SSImageHeight and SSImageWidth, which
		/// write directly to imgMain.
		/// </summary>
		public static readonly BindableProperty SSImageSourceProperty =
		   BindableProperty.Create(
			nameof(SSImageSource),
			typeof(ImageSource),
			typeof(StoryShortcut),
			default(ImageSource),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSImageSourceChanged);

		public ImageSource SSImageSource
		{
			get { return (ImageSource)GetValue(SSImageSourceProperty); }
			set
			{
				SetValue(SSImageSourceProperty, value);
				imgMain.Source = value;
			}
		}

		static void SSImageSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSImageSource = (ImageSource)newValue;
		}

		public static readonly BindableProperty SSImageHeightProperty =
			BindableProperty.Create(
			nameof(SSImageHeight),
			typeof(double),
			typeof(StoryShortcut),
			default(double),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSImageHeightChanged);

		/// <summary>
		/// Sets imgMain's HeightRequest, so the main image can be smaller than alContainer, which
		/// SSHeight sizes.
		/// </summary>
		public double SSImageHeight
		{
			get { return (double)GetValue(SSImageHeightProperty); }
			set
			{
				SetValue(SSImageHeightProperty, value);
				imgMain.HeightRequest = value;
			}
		}

		static void SSImageHeightChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSImageHeight = (double)newValue;
		}

		public static readonly BindableProperty SSImageWidthProperty =
			BindableProperty.Create(
			nameof(SSImageWidth),
			typeof(double),
			typeof(StoryShortcut),
			default(double),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSImageWidthChanged);

		public double SSImageWidth
		{
			get { return (double)GetValue(SSImageWidthProperty); }
			set
			{
				SetValue(SSImageWidthProperty, value);
				imgMain.WidthRequest = value;
			}
		}

		static void SSImageWidthChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSImageWidth = (double)newValue;
		}

		/// <summary>
		/// All title properties below write to the single lblTitle. A null title is passed through
		/// unchanged as the label's text.
		/// </summary>
		public static readonly BindableProperty SSTitleProperty =
		   BindableProperty.Create(
			nameof(SSTitle),
			typeof(string),
			typeof(StoryShortcut),
			default(string),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSTitleChanged);

		public string SSTitle
		{
			get { return (string)GetValue(SSTitleProperty); }
			set
			{
				SetValue(SSTitleProperty, value);
				lblTitle.Text = value;
			}
		}

		static void SSTitleChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSTitle = (string)newValue;
		}

		/// <summary>
		/// The Transparent default is never pushed to lblTitle, because defaults do not invoke the
		/// callback. The label shows its XAML colour until a colour is set.
		/// </summary>
		public static readonly BindableProperty SSTitleColorProperty =
		   BindableProperty.Create(
			nameof(SSTitleColor),
			typeof(Color),
			typeof(StoryShortcut),
			defaultValue: Color.Transparent,
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSTitleColorChanged);

		public Color SSTitleColor
		{
			get { return (Color)GetValue(SSTitleColorProperty); }
			set
			{
				SetValue(SSTitleColorProperty, value);
				lblTitle.TextColor = value;
			}
		}

		static void SSTitleColorChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSTitleColor = (Color)newValue;
		}

		public static readonly BindableProperty SSTitleFontFamilyProperty =
		   BindableProperty.Create(
			nameof(SSTitleFontFamily),
			typeof(string),
			typeof(StoryShortcut),
			default(string),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSTitleFontFamilyChanged);

		public string SSTitleFontFamily
		{
			get { return (string)GetValue(SSTitleFontFamilyProperty); }
			set
			{
				SetValue(SSTitleFontFamilyProperty, value);
				lblTitle.FontFamily = value;
			}
		}

		static void SSTitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSTitleFontFamily = (string)newValue;
		}

		public static readonly BindableProperty SSTitleFontSizeProperty =
			BindableProperty.Create(
			nameof(SSTitleFontSize),
			typeof(double),
			typeof(StoryShortcut),
			default(double),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSTitleFontSizeChanged);

		/// <summary>
		/// The converter lets XAML give a named size such as "Large" as well as a number. The
		/// resulting double is then forwarded to lblTitle.FontSize.
		/// </summary>
		[TypeConverter(typeof(FontSizeConverter))]
		public double SSTitleFontSize
		{
			get { return (double)GetValue(SSTitleFontSizeProperty); }
			set
			{
				SetValue(SSTitleFontSizeProperty, value);
				lblTitle.FontSize = value;
			}
		}

		static void SSTitleFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSTitleFontSize = (double)newValue;
		}

		public static readonly BindableProperty SSTitleTextDecorationsProperty =
		   BindableProperty.Create(
			nameof(SSTitleTextDecorations),
			typeof(TextDecorations),
			typeof(StoryShortcut),
			defaultValue: TextDecorations.None,
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSTitleTextDecorationsChanged);

		/// <summary>
		/// The converter lets XAML give decorations as text, such as "Underline", instead of the
		/// enum value.
		/// </summary>
		[TypeConverter(typeof(TextDecorationConverter))]
		public TextDecorations SSTitleTextDecorations
		{
			get { return (TextDecorations)GetValue(SSTitleTextDecorationsProperty); }
			set
			{
				SetValue(SSTitleTextDecorationsProperty, value);
				lblTitle.TextDecorations = value;
			}
		}

		static void SSTitleTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSTitleTextDecorations = (TextDecorations)newValue;
		}


		public static readonly BindableProperty SSCommandProperty =
		   BindableProperty.Create(
			nameof(SSCommand),
			typeof(ICommand),
			typeof(StoryShortcut),
			default(ICommand),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSCommandChanged);

		/// <summary>
		/// Unlike the other properties, the setter only stores the value. The tap handler looks it
		/// up each time the card is tapped.
		/// </summary>
		public ICommand SSCommand
		{
			get { return (ICommand)GetValue(SSCommandProperty); }
			set
			{
				SetValue(SSCommandProperty, value);
			}
		}

		/// <summary>
		/// Calling the setter here re-stores the same value, which raises no further change, so the
		/// callback runs once per real change.
		/// </summary>
		static void SSCommandChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSCommand = (ICommand)newValue;
		}

		public static readonly BindableProperty SSCommandParameterProperty =
		   BindableProperty.Create(
			nameof(SSCommandParameter),
			typeof(object),
			typeof(StoryShortcut),
			default(object),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: SSCommandParameterChanged);

		/// <summary>
		/// Read only when the card is tapped, and passed to both CanExecute and Execute.
		/// </summary>
		public object SSCommandParameter
		{
			get { return GetValue(SSCommandParameterProperty); }
			set
			{
				SetValue(SSCommandParameterProperty, value);
			}
		}

		/// <summary>
		/// Same single-pass callback as for SSCommand. Changing the parameter takes effect on the
		/// next tap, with no other effect.
		/// </summary>
		static void SSCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StoryShortcut)bindable).SSCommandParameter = newValue;
		}
	}
}
