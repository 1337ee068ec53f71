namespace ZalriVo.DeviceCheck.Helpers
{
    /// <summary>
    /// Holder of shared enums; the app's enums live beside the services that use them.
    /// </summary>
    public static class Enums
    {
    }
}
