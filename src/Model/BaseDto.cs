/*
 * Defines the common base for the app's data objects and the generic envelopes that carry them.
 * Each property setter routes through SetProperty from NotifyBase. Request<T> sends out a token,
 * an optional language id and one or more entities. Response<T> returns an error flag, a message
 * and one entity. The JsonObject attribute on every type tells Newtonsoft.Json to leave out
 * properties whose value is null when serializing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalriVo.DeviceCheck.Model
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public abstract class BaseDto : NotifyBase
    {
        private string _id;
        public string Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }
        private bool _isVeryFirstItem;
        public bool IsVeryFirstItem
        {
            get => _isVeryFirstItem;
            set => SetProperty(ref _isVeryFirstItem, value);
        }
        private bool _isVeryLastItem;
        public bool IsVeryLastItem
        {
            get => _isVeryLastItem;
            set => SetProperty(ref _isVeryLastItem, value);
        }
        private bool _isSelected;
        /// <summary>
		/// Gets or sets a value indicating whether this item is selected
		/// </summary>
		/// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
		public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// The base rule accepts every object. Subclasses override it to check their own fields,
        /// and they either return false or throw. The step argument is not used here; overrides
        /// only pass it through when they call base.
        /// </summary>
        public virtual bool Validate(int step = 0)
        {
            return true;
        }
    }
    /// <summary>
    /// One page of a list: CurrentPage and PageSize describe the page, Count holds a count, and
    /// Collection holds the items. None of these values are checked against each other here.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class PageDto<T> : BaseDto where T : BaseDto
    {
        private int _currentPage;
        public int CurrentPage
        {
            get => _currentPage;
            set => SetProperty(ref _currentPage, value);
        }
        private int _pageSize;
        public int PageSize
        {
            get => _pageSize;
            set => SetProperty(ref _pageSize, value);
        }
        private int _count;
        public int Count
        {
            get => _count;
            set => SetProperty(ref _count, value);
        }
        private System.Collections.ObjectModel.ObservableCollection<T> _collection;
        public System.Collections.ObjectModel.ObservableCollection<T> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
    }
    /// <summary>
    /// Outgoing envelope. Because of the null-skipping attribute, any of Token, LanguageTypeId,
    /// Entity or Entities left null is omitted from the JSON. LanguageTypeId is nullable so that it
    /// can be omitted too.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Request<T> where T : BaseDto
    {
        public TokenDto Token { get; set; }
        public int? LanguageTypeId { get; set; }
        public T Entity { get; set; }
        public IList<T> Entities { get; set; }
    }
    /// <summary>
    /// Incoming envelope. HasError and Error report a failure and Entity holds the payload. Nothing
    /// here ties HasError to whether Entity is set.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Response<T> where T : BaseDto
    {
        public bool HasError { get; set; }
        public string Error { get; set; }
        public string GlobalUniqueId { get; set; }
        public string Type { get; set; }
        public T Entity { get; set; }
    }
    /// <summary>
    /// The username and token pair that Request&lt;T&gt; carries in its Token property.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TokenDto : BaseDto
    {
        private string _username;
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }
        private string _token;
        public string Token
        {
            get => _token;
            set => SetProperty(ref _token, value);
        }
    }
}
