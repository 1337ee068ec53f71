/*
 * Opens the app's dialogs through a Prism IDialogService, which must first be handed in through
 * SetService. Until then every call does nothing, because each one goes through a null-conditional
 * call. ShowDialog fills the dialog parameters with defaults and hands the pressed button back to
 * the caller.
 */
using ZalriVo.DeviceCheck.Model;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using Prism.Services.Dialogs;
using System;

namespace ZalriVo.DeviceCheck.Services
{
    public class AlertService : IAlertService
    {
        private IDialogService _dialogService;

        public void SetService(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        public void ShowDialog(DialogDto options = null, Action<string> resultAction = null)
        {
            // With no options, the button and icon types default to "1" and the title to the
            // localized Success text, while Message stays null.
            _dialogService?.ShowDialog("Dialog", new DialogParameters
            {
                { "DialogButtonTypeId", options?.DialogButtonTypeId??"1" },
                { "DialogIconTypeId", options?.DialogIconTypeId??"1" },
                { "Title", options?.Title??AppResources.Success.Localize()},
                { "Message", options?.Message}
            }, result =>
            {
                // The dialog reports the button that closed it under this key. That string,
                // possibly null, goes to the caller's action if one was given.
                var res = result.Parameters.GetValue<string>("DialogResultTypeId");

                resultAction?.Invoke(res);
            });
        }

        public void ShowMenu()
        {
            _dialogService?.ShowDialog("Menu");
        }

        public void WriteLine(BaseDto model)
        {
            WriteLine(model?.GetType() + " " + model?.ToString());
        }

        private void WriteLine(string str)
        {
        }
    }
}
