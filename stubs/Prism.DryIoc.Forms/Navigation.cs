// Stand-in for Prism's page navigation (Prism.Navigation): absolute and relative navigation on
// Xamarin.Forms NavigationPages, going back, and the view models' navigation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationParameters
    {
        void Add(string key, object value);

        bool ContainsKey(string key);

        T GetValue<T>(string key);
    }

    /// <summary>
    /// A missing key and a stored null both read as the type's default.
    /// </summary>
    public abstract class ParametersBase : IEnumerable<KeyValuePair<string, object>>
    {
        readonly Dictionary<string, object> _entries = new Dictionary<string, object>();

        public void Add(string key, object value) => _entries.Add(key, value);

        public bool ContainsKey(string key) => _entries.ContainsKey(key);

        public T GetValue<T>(string key)
        {
            if (!_entries.TryGetValue(key, out var value) || value == null)
                return default;
            if (value is T typed)
                return typed;
            return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavigationParameters : ParametersBase, INavigationParameters
    {
    }

    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationService
    {
        /// <summary>
        /// A name with a leading slash ("/NavigationPage/Home") replaces the whole stack; a plain
        /// name ("Code", "13") pushes one page onto the current NavigationPage.
        /// </summary>
        Task NavigateAsync(string name);

        Task GoBackAsync();

        Task GoBackAsync(INavigationParameters parameters);
    }

    class PageNavigationService : INavigationService
    {
        static bool _popping;
        readonly Container _container;
        readonly Page _page;

        public PageNavigationService(Container container, Page page)
        {
            _container = container;
            _page = page;
        }

        static Page TopPage => Application.Current.MainPage is NavigationPage navigationPage ? navigationPage.CurrentPage : Application.Current.MainPage;

        public async Task NavigateAsync(string name)
        {
            // The parameters are always empty here; Prism's parameters also carry the navigation
            // mode, which this stub never sets.
            var parameters = new NavigationParameters();
            var from = TopPage;
            var names = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (name.StartsWith("/"))
            {
                var pages = names.Select(n => _container.CreatePage(n, null)).ToList();
                var root = pages[0];
                if (root is NavigationPage navigationPage)
                {
                    navigationPage.Popped += OnSystemPopped;
                    pages.RemoveAt(0);
                    foreach (var page in pages)
                    {
                        Initialize(page, parameters);
                        // Pages are always pushed without animation here, while Prism animates
                        // navigation by default.
                        await navigationPage.PushAsync(page, false);
                    }
                }
                else
                    Initialize(root, parameters);
                var old = Application.Current.MainPage;
                Application.Current.MainPage = root;
                Send<INavigationAware>(from, aware => aware.OnNavigatedFrom(parameters));
                Send<INavigationAware>(TopPage, aware => aware.OnNavigatedTo(parameters));
                foreach (var page in old is NavigationPage oldNavigation ? oldNavigation.Navigation.NavigationStack.ToList() : new List<Page> { old })
                    Send<IDestructible>(page, destructible => destructible.Destroy());
            }
            else
            {
                // A failure throws out of this method here, while Prism's NavigateAsync catches it
                // and returns a navigation result that reports the failure.
                var navigation = ((_page?.Parent as NavigationPage) ?? Application.Current.MainPage as NavigationPage)
                    ?? throw new InvalidOperationException("Relative navigation needs a NavigationPage.");
                foreach (var pageName in names)
                {
                    var page = _container.CreatePage(pageName, null);
                    Initialize(page, parameters);
                    await navigation.PushAsync(page, false);
                    Send<INavigationAware>(from, aware => aware.OnNavigatedFrom(parameters));
                    Send<INavigationAware>(page, aware => aware.OnNavigatedTo(parameters));
                    from = page;
                }
            }
        }

        public Task GoBackAsync() => GoBackAsync(null);

        /// <summary>
        /// Pops this service's page when it is the top page; a page that is gone already or is
        /// covered stays as it is.
        /// </summary>
        public async Task GoBackAsync(INavigationParameters parameters)
        {
            var page = _page ?? TopPage;
            // Nothing reports that the page could not be popped, while Prism's GoBackAsync returns
            // a result that reports the failure.
            if (!(page?.Parent is NavigationPage navigation) || navigation.CurrentPage != page || navigation.Navigation.NavigationStack.Count < 2)
                return;
            _popping = true;
            try
            {
                await navigation.PopAsync(false);
            }
            finally
            {
                _popping = false;
            }
            AfterPop(page, navigation.CurrentPage, parameters ?? new NavigationParameters());
        }

        /// <summary>
        /// The hardware back button pops the page without this service, so the view models hear of
        /// it here.
        /// </summary>
        static void OnSystemPopped(object sender, NavigationEventArgs e)
        {
            if (!_popping)
                AfterPop(e.Page, ((NavigationPage)sender).CurrentPage, new NavigationParameters());
        }

        static void AfterPop(Page popped, Page revealed, INavigationParameters parameters)
        {
            Send<INavigationAware>(popped, aware => aware.OnNavigatedFrom(parameters));
            Send<INavigationAware>(revealed, aware => aware.OnNavigatedTo(parameters));
            Send<IDestructible>(popped, destructible => destructible.Destroy());
        }

        static void Initialize(Page page, INavigationParameters parameters) => Send<IInitialize>(page, initialize => initialize.Initialize(parameters));

        /// <summary>
        /// Only the binding context is told here, while Prism calls these interfaces on the page
        /// itself as well as on its view model.
        /// </summary>
        static void Send<T>(Page page, Action<T> action) where T : class
        {
            if (page?.BindingContext is T target)
                action(target);
        }
    }
}
