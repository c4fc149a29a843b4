/*
 * File selection view: each animation method gets a DataFileViewType and an action taking one,
 * separately for files, directories and the combined case, and SetIsFileSelection switches file
 * selection mode, defaulting to true.
 */
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewTypes;
using System;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface ISelectFilesView : IView
    {
        void FileAnimation(Action<DataFileViewType> changeAction, DataFileViewType dataFile);
        void DirectoryAnimation(Action<DataFileViewType> changeAction, DataFileViewType dataFile);
        void DirectoryFileAnimation(Action<DataFileViewType> changeAction, DataFileViewType dataFile);
        void SetIsFileSelection(bool isFileSelect = true);
    }
}
