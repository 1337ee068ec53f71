using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Behaviors
{
    /// <summary>
    /// Keeps an entry to MaxLength characters. With Next, a full entry moves the focus to
    /// NextElement; with Previous, an emptied entry moves it back to PreviousElement.
    /// </summary>
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        public bool Next { get; set; }

        public VisualElement NextElement { get; set; }

        public bool Previous { get; set; }

        public VisualElement PreviousElement { get; set; }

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

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            var text = e.NewTextValue ?? string.Empty;

            if (text.Length > MaxLength)
            {
                entry.Text = text.Substring(0, MaxLength);
                return;
            }

            if (text.Length == MaxLength && Next)
            {
                NextElement?.Focus();
            }
            else if (text.Length == 0 && Previous)
            {
                PreviousElement?.Focus();
            }
        }
    }
}
