/*
 * Turns text in RTF or HTML TextFormatType into plain text.
 */
using System;

namespace MobileClientXT.Applications.Services
{
    public interface ITextFormatConverterService
    {
        String ConvertTextFormatToPlainText(String data, TextFormatType textFormatType);
    }
}
