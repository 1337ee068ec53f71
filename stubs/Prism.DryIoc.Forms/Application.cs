// Stand-in for Prism.Forms' application base (Prism, Prism.DryIoc): builds the container, runs the
// platform's and the app's RegisterTypes, then OnInitialized; follows the hardware back button.
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public abstract class PrismApplicationBase : Application
    {
        protected PrismApplicationBase(IPlatformInitializer initializer)
        {
            var container = new Container();
            initializer?.RegisterTypes(container);
            RegisterTypes(container);
            container.Build();
            Container = container;
            NavigationService = new PageNavigationService(container, null);
            OnInitialized();
        }

        public new static PrismApplicationBase Current => (PrismApplicationBase)Application.Current;

        public IContainerProvider Container { get; }

        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}

namespace Prism.DryIoc
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer initializer) : base(initializer)
        {
        }
    }
}
