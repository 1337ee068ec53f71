using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Behaviors
{
    /// <summary>
    /// Selects an entry's whole text when it gets the focus, so typing replaces it.
    /// </summary>
    public class EntrySelectAllBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.Focused += OnFocused;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.Focused -= OnFocused;
            base.OnDetachingFrom(bindable);
        }

        private void OnFocused(object sender, FocusEventArgs e)
        {
            var entry = (Entry)sender;
            entry.CursorPosition = 0;
            entry.SelectionLength = entry.Text?.Length ?? 0;
        }
    }
}
