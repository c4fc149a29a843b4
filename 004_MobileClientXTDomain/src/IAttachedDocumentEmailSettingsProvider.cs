/*
 * Contract for building the email settings used to send an attached document from the user's
 * settings. sendDocument2AllRecipiens defaults to false.
 */
using MobileClientXT.Domain.Settings;
using System;
using System.Collections.Generic;

namespace MobileClientXT.Domain
{
    public interface IAttachedDocumentEmailSettingsProvider
    {
        List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attachedDocument, Boolean sendDocument2AllRecipiens = false);
    }
}
