/*
 * The stage of a touch that TouchActionEventArgs.Type reports.
 */
namespace ZalriVo.DeviceCheck.Helpers.TouchTracking
{
    public enum TouchActionType
    {
        Pressed,
        Moved,
        Released
    }
}
