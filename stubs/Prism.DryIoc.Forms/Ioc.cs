// Stand-in for Prism's container (Prism.Ioc), handing on to Microsoft.Extensions.DependencyInjection:
// services, and pages and dialogs registered under a name with their view model.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);
    }

    public interface IContainerRegistry
    {
        void RegisterInstance<TInterface>(TInterface instance);

        void Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>
        /// The name defaults to the view's type name; a view registered without a view model keeps
        /// its own binding context.
        /// </summary>
        void RegisterForNavigation<TView>(string name = null) where TView : Page;

        void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page;

        void RegisterDialog<TView, TViewModel>(string name = null) where TView : View;
    }

    class Container : IContainerRegistry, IContainerProvider
    {
        readonly ServiceCollection _services = new ServiceCollection();
        readonly Dictionary<string, (Type View, Type ViewModel)> _pages = new Dictionary<string, (Type, Type)>();
        readonly Dictionary<string, (Type View, Type ViewModel)> _dialogs = new Dictionary<string, (Type, Type)>();
        IServiceProvider _provider;

        public Container()
        {
            _services.AddSingleton<IDialogService>(_ => new DialogService(this));
        }

        public void RegisterInstance<TInterface>(TInterface instance) => _services.AddSingleton(typeof(TInterface), instance);

        public void Register<TFrom, TTo>() where TTo : TFrom => _services.AddTransient(typeof(TFrom), typeof(TTo));

        public void RegisterForNavigation<TView>(string name = null) where TView : Page => _pages[name ?? typeof(TView).Name] = (typeof(TView), null);

        public void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page =>
            _pages[name ?? typeof(TView).Name] = (typeof(TView), typeof(TViewModel));

        public void RegisterDialog<TView, TViewModel>(string name = null) where TView : View =>
            _dialogs[name ?? typeof(TView).Name] = (typeof(TView), typeof(TViewModel));

        public void Build() => _provider = _services.BuildServiceProvider();

        public object Resolve(Type type) => _provider.GetRequiredService(type);

        public Page CreatePage(string name, Page host) => (Page)Create(_pages, name, host, "page");

        public View CreateDialog(string name, Page host) => (View)Create(_dialogs, name, host, "dialog");

        /// <summary>
        /// Builds the view, then its view model by constructor injection, with a navigation service
        /// of its own that navigates from the view (or, for a dialog, from the page under it).
        /// </summary>
        BindableObject Create(Dictionary<string, (Type View, Type ViewModel)> registrations, string name, Page host, string kind)
        {
            if (!registrations.TryGetValue(name, out var registration))
                throw new ArgumentException($"No {kind} is registered under the name '{name}'.");
            var view = (BindableObject)ActivatorUtilities.CreateInstance(_provider, registration.View);
            if (registration.ViewModel != null)
            {
                var navigationService = new PageNavigationService(this, view as Page ?? host);
                view.BindingContext = ActivatorUtilities.CreateInstance(_provider, registration.ViewModel, navigationService);
            }
            return view;
        }
    }
}
