// What the stand-in phone's screen shows, as text: the top page and the dialogs over it. Every
// element that takes a tap and every entry gets a number for `tap N` and `type N TEXT`; while a
// dialog is open only the dialog's are numbered.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using FFImageLoading.Forms;
using Hardware;
using Lottie.Forms;
using Xamarin.Forms;

namespace StandIn
{
    sealed class Screen
    {
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> ItemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        static readonly FieldInfo Clicked = typeof(AnimationView).GetField(nameof(AnimationView.Clicked), BindingFlags.Instance | BindingFlags.NonPublic);

        readonly StringBuilder _text = new StringBuilder();
        readonly List<Element> _items = new List<Element>();
        bool _numbering;

        public string Text => _text.ToString();

        public IReadOnlyList<Element> Items => _items;

        public static Screen Render(Page page, IReadOnlyList<View> dialogs)
        {
            var screen = new Screen();
            if (page == null)
            {
                screen._text.AppendLine("== (no page) ==");
                return screen;
            }

            screen._text.AppendLine($"== {page.GetType().Name} {Hex(page.BackgroundColor)} ==");
            screen._numbering = dialogs.Count == 0;
            screen.Walk(page, false);
            for (var i = 0; i < dialogs.Count; i++)
            {
                screen._numbering = i == dialogs.Count - 1;
                screen._text.AppendLine($"-- {((Layout<View>)dialogs[i]).Children.Last().GetType().Name} --");
                screen.Walk(dialogs[i], false);
            }
            return screen;
        }

        /// <summary>
        /// The visual elements of a tree that are laid out, including the items an ItemsView shows.
        /// </summary>
        public static IEnumerable<VisualElement> Visuals(Element element)
        {
            if (element is VisualElement visual)
            {
                if (!visual.IsVisible)
                    yield break;
                yield return visual;
            }
            foreach (var child in Children(element))
                foreach (var descendant in Visuals(child))
                    yield return descendant;
        }

        /// <summary>
        /// A view's place on the screen in pixels.
        /// </summary>
        public static Rect PixelBounds(VisualElement view)
        {
            double x = 0, y = 0;
            for (Element element = view; element is VisualElement visual && !(element is Page); element = visual.Parent)
            {
                x += visual.X + visual.TranslationX;
                y += visual.Y + visual.TranslationY;
                if (visual.Parent is ScrollView scroll)
                {
                    x -= scroll.ScrollX;
                    y -= scroll.ScrollY;
                }
            }
            var density = Values.Number("density");
            return new Rect(x * density, y * density, view.Width * density, view.Height * density);
        }

        static IEnumerable<Element> Children(Element element)
        {
            if (element is IndicatorView)
                return Enumerable.Empty<Element>();
            if (element is ItemsView items)
                return ItemsOf(items);
            return ((IElementController)element).LogicalChildren;
        }

        /// <summary>
        /// An ItemsView's items drawn with its template, as its renderer would, made once an item.
        /// </summary>
        static IEnumerable<Element> ItemsOf(ItemsView view)
        {
            var made = ItemViews.GetOrCreateValue(view);
            foreach (var item in view.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                if (!made.TryGetValue(item, out var itemView))
                {
                    var template = view.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : view.ItemTemplate;
                    itemView = (View)template.CreateContent();
                    itemView.Parent = view;
                    itemView.BindingContext = item;
                    made[item] = itemView;
                }
                yield return itemView;
            }
        }

        static bool IsTappable(Element element) => element switch
        {
            Button _ => true,
            ImageButton _ => true,
            AnimationView animation => Clicked?.GetValue(animation) != null,
            View view => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any(),
            _ => false
        };

        static bool IsEnabled(Element element)
        {
            for (; element != null; element = element.Parent)
                if (element is VisualElement visual && !visual.IsEnabled)
                    return false;
            return true;
        }

        /// <summary>
        /// Inside a tappable element only the tappable elements and entries nested in it get a
        /// line of their own; its texts are on its own line.
        /// </summary>
        void Walk(Element element, bool inTappable)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;

            if (IsTappable(element))
            {
                _text.AppendLine(Number(element) + Describe(element));
                inTappable = true;
            }
            else if (element is Entry entry)
            {
                _text.AppendLine(Number(entry) + Describe(entry));
                return;
            }
            else if (!inTappable && Show(element) is string text)
            {
                _text.AppendLine(text);
            }

            foreach (var child in Children(element))
                Walk(child, inTappable);
        }

        string Number(Element element)
        {
            if (!_numbering || !IsEnabled(element))
                return "[ ] ";
            _items.Add(element);
            return $"[{_items.Count}] ";
        }

        /// <summary>
        /// The texts inside a tappable element, nested tappable elements left out.
        /// </summary>
        static string Describe(Element element)
        {
            var parts = new List<string>();
            Collect(element, parts, true);
            return parts.Count > 0 ? string.Join(" ", parts) : $"({element.GetType().Name})";
        }

        static void Collect(Element element, List<string> parts, bool top)
        {
            if (element is VisualElement visual && !visual.IsVisible || !top && IsTappable(element))
                return;
            if (Show(element) is string text)
                parts.Add(text);
            if (!(element is Entry))
                foreach (var child in Children(element))
                    Collect(child, parts, false);
        }

        /// <summary>
        /// What one element shows by itself: a text, an entry, an image or an animation.
        /// </summary>
        static string Show(Element element)
        {
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (label.TextType == TextType.Html && text != null)
                        text = WebUtility.HtmlDecode(Regex.Replace(text.Replace("<br>", "\n"), "<[^>]+>", ""));
                    return string.IsNullOrWhiteSpace(text) ? null : text.Trim();
                case Button button:
                    return string.IsNullOrWhiteSpace(button.Text) ? null : button.Text;
                case Entry entry:
                    return "entry: " + (!string.IsNullOrEmpty(entry.Text) ? entry.Text : string.IsNullOrEmpty(entry.Placeholder) ? string.Empty : $"({entry.Placeholder})");
                case Image image:
                    return Name(image.Source);
                case ImageButton imageButton:
                    return Name(imageButton.Source);
                case CachedImage cached:
                    return Name(cached.Source);
                case AnimationView animation:
                    return animation.Animation == null ? null : $"(animation {Short(animation.Animation.ToString())})";
                default:
                    return null;
            }
        }

        static string Name(ImageSource source) => source switch
        {
            UriImageSource uri => $"({Short(uri.Uri.OriginalString)})",
            FileImageSource file => $"({file.File})",
            FontImageSource font => $"(icon {font.Glyph})",
            _ => null
        };

        /// <summary>
        /// The file name of an embedded resource: "….Resources.Icons.testOK.png" gives "testOK.png".
        /// </summary>
        static string Short(string resource)
        {
            var parts = resource.Split('.');
            return parts.Length < 2 ? resource : parts[^2] + "." + parts[^1];
        }

        static string Hex(Color color) =>
            color.IsDefault ? "#default" : $"#{(int)(color.R * 255):X2}{(int)(color.G * 255):X2}{(int)(color.B * 255):X2}";
    }
}
