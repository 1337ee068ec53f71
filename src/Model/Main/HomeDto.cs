/*
 * Carries the home screen's animation path and header, together with its test buttons keyed by
 * int.
 */
using ZalriVo.DeviceCheck.Model.Check;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalriVo.DeviceCheck.Model.Main
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class HomeDto : BaseDto
    {
        private string _animationPath;
        public string AnimationPath
        {
            get => _animationPath;
            set => SetProperty(ref _animationPath, value);
        }
        private string _header;
        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        /// <summary>
        /// This is a plain auto-property, so assigning a new dictionary bypasses SetProperty,
        /// unlike the other fields.
        /// </summary>
        public Dictionary<int, TestButtonDto> Buttons { get; set; }
    }
}
