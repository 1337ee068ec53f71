/*
 * Backs a Prism dialog whose content and result travel only through dialog parameters. When the
 * dialog opens, OnDialogOpened copies the button type, icon type, title and message strings into
 * Data for binding and builds four commands. Each command closes the dialog by raising
 * RequestClose with a single DialogResultTypeId entry, so the caller learns which button was
 * pressed from that value alone.
 */
using System;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;

namespace ZalriVo.DeviceCheck.ViewModels.General
{
    public class DialogViewModel : ViewModelBase, IDialogAware
    {
        /// <summary>
        /// Rebuilt on every open; bindings see the new DTO through SetProperty's change
        /// notification.
        /// </summary>
        private DialogDto _data;
        public DialogDto Data
        {
            get { return _data; }
            set { SetProperty(ref _data, value); }
        }
        
        private DelegateCommand _okCommand;
        public DelegateCommand OkCommand
        {
            get { return _okCommand; }
            set { SetProperty(ref _okCommand, value); }
        }

        private DelegateCommand _yesCommand;
        public DelegateCommand YesCommand
        {
            get { return _yesCommand; }
            set { SetProperty(ref _yesCommand, value); }
        }

        private DelegateCommand _noCommand;
        public DelegateCommand NoCommand
        {
            get { return _noCommand; }
            set { SetProperty(ref _noCommand, value); }
        }

        private DelegateCommand _cancelCommand;
        public DelegateCommand CancelCommand
        {
            get { return _cancelCommand; }
            set { SetProperty(ref _cancelCommand, value); }
        }


        public DialogViewModel(INavigationService navigationService, IDialogService dialogService, IAlertService alertService, IPermissionService permissionService
            ) : base(navigationService, dialogService, alertService, permissionService)
        {
        }

        public event Action<IDialogParameters> RequestClose;
        /// <summary>
        /// Returning true means a close request is never refused.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
            
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Each value is looked up under the matching DialogDto property name, so callers must
            // build their parameters with those same keys.
            Data = new DialogDto()
            {
                DialogButtonTypeId = parameters.GetValue<string>(nameof(DialogDto.DialogButtonTypeId)),
                DialogIconTypeId = parameters.GetValue<string>(nameof(DialogDto.DialogIconTypeId)),
                Title = parameters.GetValue<string>(nameof(DialogDto.Title)),
                Message = parameters.GetValue<string>(nameof(DialogDto.Message))
            };

            // Ok reports "1", Yes "2", No "3" and Cancel "4"; whatever reads DialogResultTypeId
            // relies on these strings, so changing one changes the reported result.
            OkCommand = new DelegateCommand(() =>
            {
                // If nothing has subscribed to RequestClose, the null check makes the button do
                // nothing rather than throw.
                RequestClose?.Invoke(new DialogParameters
                {
                    {"DialogResultTypeId", "1"}
                });
            });

            YesCommand = new DelegateCommand(() =>
            {
                RequestClose?.Invoke(new DialogParameters
                {
                    {"DialogResultTypeId", "2"}
                });
            });

            NoCommand = new DelegateCommand(() =>
            {
                RequestClose?.Invoke(new DialogParameters
                {
                    {"DialogResultTypeId", "3"}
                });
            });

            CancelCommand = new DelegateCommand(() =>
            {
                RequestClose?.Invoke(new DialogParameters
                {
                    {"DialogResultTypeId", "4"}
                });
            });
        }
    }
}
