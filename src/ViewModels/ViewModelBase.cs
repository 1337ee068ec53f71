/*
 * Common base for the app's view models. It keeps the injected navigation, dialog, alert and
 * permission services, exposes busy flags and the back, close and menu commands, and runs shared
 * page setup on each arrival. Commands are created in Initialize rather than in the constructor,
 * so they exist only after Prism has initialized the page. Call wraps a REST post with the busy
 * indicator, optional validation, JSON decoding and one error path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalriVo.DeviceCheck.Api;
using ZalriVo.DeviceCheck.Model;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.ViewModels
{
    public class ViewModelBase : NotifyBase, IInitialize, INavigationAware, IDestructible
    {
        protected INavigationService NavigationService { get; private set; }
        protected IDialogService DialogService { get; private set; }
        protected IAlertService AlertService { get; private set; }
        protected IPermissionService PermissionService { get; private set; }

        protected int FakeCallTime = 500;

        private bool _isBusyForShimmer;
        private bool _isBusy;
        /// <summary>
        /// Localized once when the instance is created, so a later language change does not update
        /// an existing instance's text.
        /// </summary>
        private string _isBusyText = LocalizeService.Localize(AppResources.LoadingPleaseWait);
        private DelegateCommand _goBackCommand;
        private DelegateCommand _closeCommand;
        private DelegateCommand _menuCommand;

        /// <summary>
        /// Starts true and is cleared at the start of the base OnNavigatedTo, so an override that
        /// reads it before calling base sees true on the first arrival only.
        /// </summary>
        private bool _navigatedToFirstTime = true;

        public ViewModelBase(INavigationService navigationService, IDialogService dialogService, IAlertService alertService, IPermissionService permissionService)
        {
            NavigationService = navigationService;
            DialogService = dialogService;
            AlertService = alertService;
            PermissionService = permissionService;

            // Links the services on every construction: the alert service gets the dialog service
            // first, then the permission service gets the alert service.
            alertService.SetService(dialogService);
            permissionService.SetService(alertService);
        }

        public bool IsBusyForShimmer
        {
            get { return _isBusyForShimmer; }
            set { SetProperty(ref _isBusyForShimmer, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        public string IsBusyText
        {
            get { return _isBusyText; }
            set { SetProperty(ref _isBusyText, value); }
        }

        public DelegateCommand GoBackCommand
        {
            get { return _goBackCommand; }
            set { SetProperty(ref _goBackCommand, value); }
        }

        public DelegateCommand CloseCommand
        {
            get { return _closeCommand; }
            set { SetProperty(ref _closeCommand, value); }
        }

        public DelegateCommand MenuCommand
        {
            get { return _menuCommand; }
            set { SetProperty(ref _menuCommand, value); }
        }

        public bool NavigatedToFirstTime
        {
            get { return _navigatedToFirstTime; }
            set { SetProperty(ref _navigatedToFirstTime, value); }
        }


        public virtual void Initialize(INavigationParameters parameters)
        {
            GoBackCommand = new DelegateCommand(async () =>
            {
                await NavigationService.GoBackAsync();
            });
            CloseCommand = new DelegateCommand(async () =>
            {
                await NavigationService.GoBackAsync();
            });
            MenuCommand = new DelegateCommand(OpenMenu);
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
            NavigatedToFirstTime = false;

            // Reads TextColorDark through the application resource indexer, which throws if the
            // key is absent. The status bar height is then stored on StyleService.Current.
            DependencyService.Get<IStatusBarService>().Hide((Color)Application.Current.Resources["TextColorDark"]);
            StyleService.Current.StatusBarHeight = DependencyService.Get<IStatusBarService>().Height();


            DependencyService.Get<IDeviceService>().SetCurrentActivity();
            // Keeps the display awake while pages built on this base are shown; nothing in this
            // class resets it.
            DeviceDisplay.KeepScreenOn = true;
        }

        private void OpenMenu()
        {
            AlertService.ShowMenu();
        }


        /// <summary>
        /// Posts entity and entities to the common API prefix plus path. It decodes the same JSON
        /// twice, as a plain Response&lt;TOutput&gt; and as a paged
        /// Response&lt;PageDto&lt;TOutput&gt;&gt;, and passes both Entity values to success. IsBusy
        /// is cleared before success runs unless silence is set.
        /// </summary>
        public async Task Call<TInput, TOutput>(string path, TInput entity, IList<TInput> entities, Action<TOutput, PageDto<TOutput>> success,
            Action<AMException> error = null, bool validate = false, bool silence = false) where TInput : BaseDto where TOutput : BaseDto
        {
            if (!silence)
            {
                IsBusy = true;
            }

            try
            {
                // With validate set, the single entity and each non-null list item are validated;
                // a failure throws into the catch below before any request is sent.
                if (validate)
                {
                    entity?.Validate();

                    if (entities != null)
                        foreach (var item in entities)
                        {
                            item?.Validate();
                        }
                }

                var result = await RestApi.Instance.Post(RestApi.CommonApi + path, entity, entities);
                var response = JsonConvert.DeserializeObject<Response<TOutput>>(result);
                var pagingResult = JsonConvert.DeserializeObject<Response<PageDto<TOutput>>>(result);

                if (!silence)
                {
                    IsBusy = false;
                }

                // When success is set and either decode yields null, reading Entity throws and the
                // call goes to the error path. An exception thrown by success itself is caught
                // there too.
                success?.Invoke(response.Entity, pagingResult.Entity);
            }
            catch (Exception e)
            {
                if (!silence)
                {
                    IsBusy = false;
                }

                // Without an error handler, the failure appears as an error dialog whose message
                // goes through the localizer. With one, an AMException reaches it unchanged, and
                // any other exception is wrapped in an AMException carrying its message.
                if (error == null)
                {
                    AlertService.ShowDialog(new DialogDto()
                    {
                        DialogIconTypeId = "5",
                        Title = LocalizeService.Localize(AppResources.Error),
                        Message = LocalizeService.Localize(e.Message)
                    });
                }
                else
                {
                    if (e is AMException)
                    {
                        error(e as AMException);
                    }
                    else
                    {
                        error(new AMException(e.Message));
                    }
                }
            }
        }


        public virtual void Destroy()
        {
        }
    }
}
