using ZalriVo.DeviceCheck.Model;
using ZalriVo.DeviceCheck.SqLite;

namespace ZalriVo.DeviceCheck.Helpers
{
    public static class AuthHelper
    {
        /// <summary>
        /// The stored user's number and token, read from the database on every access; null when
        /// no user is stored.
        /// </summary>
        public static TokenDto Auth
        {
            get
            {
                var user = Database.User.Get();

                return user == null ? null : new TokenDto { Username = user.PhoneNumber, Token = user.Token };
            }
        }
    }
}
