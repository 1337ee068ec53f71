using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Controls
{
    /// <summary>
    /// An entry without its own underline or border; each platform's renderer draws it bare, and
    /// the page around it draws the frame.
    /// </summary>
    public class TransparentEntry : Entry
    {
    }
}
