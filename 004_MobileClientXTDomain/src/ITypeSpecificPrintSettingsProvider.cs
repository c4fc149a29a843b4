/*
 * Contract that derives a print copy count from the user's settings.
 */
using MobileClientXT.Domain.Settings;
using System;

namespace MobileClientXT.Domain
{
    public interface ITypeSpecificPrintSettingsProvider
    {
        Int32 GetCopyCount(UserSettings userSettings);
    }
}
