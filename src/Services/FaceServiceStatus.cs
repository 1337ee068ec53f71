namespace ZalriVo.DeviceCheck.Services
{
    /// <summary>
    /// A face check is Running until the picture has been looked at.
    /// </summary>
    public enum FaceServiceStatus
    {
        Running,
        Found,
        NotFound
    }
}
