using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Behaviors
{
    /// <summary>
    /// Lays the digits typed into Mask, where each X takes a digit and every other character is
    /// written as it is: with "(XXX) XXX XX XX", "5551234567" becomes "(555) 123 45 67".
    /// </summary>
    public class MaskedBehavior : Behavior<Entry>
    {
        public string Mask { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        /// <summary>
        /// The text is laid into the mask once the change that is under way has reached every
        /// binding of the entry, so that none of them writes the unmasked text back.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            Device.BeginInvokeOnMainThread(() => ApplyMask(entry));
        }

        private void ApplyMask(Entry entry)
        {
            if (string.IsNullOrEmpty(Mask))
                return;

            var digits = (entry.Text ?? string.Empty).Where(char.IsDigit).ToList();
            var text = new StringBuilder();
            var next = 0;
            foreach (var character in Mask)
            {
                if (next == digits.Count)
                    break;
                text.Append(character == 'X' ? digits[next++] : character);
            }

            if (entry.Text != text.ToString())
                entry.Text = text.ToString();
        }
    }
}
