/*
 * Keeps several site identifiers, each under a description, and loads the chosen one in the
 * embedded web view. The current identifier is read and written through UrlKey, and the
 * description-to-identifier map through UrlKeys. LoadZones rebuilds the picker from that map and
 * selects the entry matching the current identifier. ShowUrlKeyInput prompts for an identifier and
 * a description, checks the identifier with webViewer.ParseUrlKey, stores both and reloads. The
 * picker handlers turn the picker index into a map entry with ElementAt, so they depend on the
 * picker listing entries in map order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PelroRo
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Limits the stored-identifier check and the first load to the first appearance, not every
        /// return to this page.
        /// </summary>
        private bool IsRunning = false;

        public MainPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            string value = null;

            base.OnAppearing();

            if (!IsRunning)
            {
                IsRunning = true;

                value = UrlKey.Value;

                // With no stored identifier, the prompt opens with Close true, so cancelling it
                // closes the main window.
                if (Extensions.IsNull(value))
                {
                    ShowUrlKeyInput(true, null);
                }
                else
                {
                    LoadZones(value);
                }
            }
        }

        public void SetDeviceToken(string DeviceTokenValue)
        {
            webViewer.SetDeviceToken(DeviceTokenValue);
        }

        /// <summary>
        /// Close sets whether cancelling either prompt closes the main window. CurrentKey, when
        /// given, is the description of the entry being replaced.
        /// </summary>
        protected async void ShowUrlKeyInput(bool Close, string CurrentKey)
        {
            string Description = null;
            Dictionary<string, string> UrlKeysValue = null;
            string UK = await DisplayPromptAsync("Lumen Spa", "Inserire l'identificativo della sede.", "AVANTI", "ANNULLA", null, 8, null, "");

            if (!Extensions.IsNull(UK))
            {
                if (!Extensions.IsNull(webViewer.ParseUrlKey(UK)))
                {
                    Description = await DisplayPromptAsync("Lumen Spa", "Inserire una descrizione per la sede.", "OK", "ANNULLA", null, 12, null, "");

                    if (!Extensions.IsNull(Description))
                    {
                        UrlKeysValue = UrlKeys.Value;

                        if (!Extensions.IsNull(CurrentKey))
                        {
                            // Removing the old description first lets an edit rename the entry
                            // without leaving the old one behind. A description that already
                            // exists is overwritten with the new identifier.
                            UrlKeysValue.Remove(CurrentKey);
                        }

                        UrlKeysValue[Description] = UK;
                        UrlKey.Value = UK;
                        UrlKeys.Value = UrlKeysValue;

                        LoadZones(UK);
                    }
                    else if (Close)
                    {
                        System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
                    }
                }
                else
                {
                    Messages.ShowToast("Identificativo non valido");
                    // An invalid identifier shows a toast and reopens the prompt with the same
                    // arguments, until a valid entry is given or the prompt is cancelled.
                    ShowUrlKeyInput(Close, CurrentKey);
                }
            }
            else if (Close)
            {
                System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
            }
        }

        private void LoadZones(string UK)
        {
            LoadZones();
            webViewer.LoadUrl(UK);
        }

        private void LoadZones()
        {
            string item = null;
            string CurrentKey = UrlKey.Value;
            Dictionary<string, string> UrlKeysValue = UrlKeys.Value;

            pckZone.Items.Clear();

            // An empty map gets the current identifier stored under "Principale", so the picker
            // has an entry to show and select.
            if (UrlKeysValue.Count == 0)
            {
                UrlKeysValue["Principale"] = CurrentKey;
                UrlKeys.Value = UrlKeysValue;
            }

            foreach (KeyValuePair<string, string> k in UrlKeysValue)
            {
                // For example, description "Sede" with identifier "AB12" appears as "Sede (AB12)".
                item = k.Key + " (" + k.Value + ")";
                pckZone.Items.Add(item);

                if (k.Value == CurrentKey)
                {
                    pckZone.SelectedItem = item;
                }
            }
        }

        private void pckZone_ButtonPressed(object s, PickerEx.ButtonPressedEventArgs e)
        {
            string UK = null;

            switch (e.ButtonType)
            {
                case PickerEx.ButtonTypeEnum.Neutral:
                    ShowUrlKeyInput(false, null);

                    break;

                case PickerEx.ButtonTypeEnum.Positive:
                    // Takes the map entry at the picker's index, makes it current and loads it
                    // without rebuilding the picker.
                    UK = UrlKeys.Value.ElementAt(pckZone.SelectedIndex).Value;
                    UrlKey.Value = UK;
                    webViewer.LoadUrl(UK);

                    break;
            }
        }

        private void pckZone_MenuPressed(object s, PickerEx.MenuPressedEventArgs e)
        {
            string UK = null;
            Dictionary<string, string> UrlKeysValue = UrlKeys.Value;
            string CurrentKey = UrlKeysValue.ElementAt(pckZone.SelectedIndex).Key;

            switch (e.SelectedItem)
            {
                case PickerEx.MenuItemEnum.Modify:
                    ShowUrlKeyInput(true, CurrentKey);

                    break;

                // After a delete, the first remaining entry becomes current. If none remain, the
                // current identifier is cleared and a prompt opens whose cancel closes the main
                // window.
                case PickerEx.MenuItemEnum.Delete:
                    UrlKeysValue.Remove(CurrentKey);
                    UrlKeys.Value = UrlKeysValue;

                    if (UrlKeysValue.Count > 0)
                    {
                        UK = UrlKeysValue.ElementAt(0).Value;
                        UrlKey.Value = UK;

                        LoadZones(UK);
                    }
                    else
                    {
                        UrlKey.Value = null;

                        ShowUrlKeyInput(true, null);
                    }
                    break;
            }
        }
    }
}
