using System;
using Microsoft.Office.Interop.Outlook;

namespace GALTAFEN.Classes
{
    /// <summary>
    /// Ermittelt die SMTP-Adresse zu einer eMail-Adresse.
    /// </summary>
    public class MailAddressHelper
    {
        private _Application outlookApp;
        private int HostMajorVersion;

        #region Konstruktor
        public MailAddressHelper(_Application app, int hostMajorVersion)
        {
            outlookApp = app;
            HostMajorVersion = hostMajorVersion;
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Gibt eine SMTP-Adresse unverändert zurück. Eine Exchange-Adresse (X.500, beginnt mit "/")
        /// wird ab Outlook 2007 (Version 12) über das Adressbuch in die primäre SMTP-Adresse des
        /// Benutzers aufgelöst; lässt sie sich nicht auflösen, kommt sie unverändert zurück.
        /// </summary>
        /// <param name="address">eMail-Adresse.</param>
        public string GetAddress(string address)
        {
            if (string.IsNullOrEmpty(address) || !address.StartsWith("/") || HostMajorVersion < 12)
            {
                return address;
            }

            Recipient recipient = outlookApp.Session.CreateRecipient(address);
            if (recipient.Resolve())
            {
                ExchangeUser exchangeUser = recipient.AddressEntry.GetExchangeUser();
                if (exchangeUser != null)
                {
                    return exchangeUser.PrimarySmtpAddress;
                }
            }
            return address;
        }
        #endregion
    }
}
