namespace ZalriVo.DeviceCheck.Helpers
{
    public static class TestHelper
    {
        /// <summary>
        /// True while Home runs all the checks one after another.
        /// </summary>
        public static bool AllRun { get; set; }
    }
}
