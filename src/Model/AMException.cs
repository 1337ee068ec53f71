using System;

namespace ZalriVo.DeviceCheck.Model
{
    /// <summary>
    /// An error the app reports to the user. The message is a localisation key, shown through
    /// LocalizeService.
    /// </summary>
    public class AMException : Exception
    {
        public AMException(string message) : base(message)
        {
        }
    }
}
