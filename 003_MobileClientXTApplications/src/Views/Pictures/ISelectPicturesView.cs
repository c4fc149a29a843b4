/*
 * Picture list view told of a selection, with optional name and added flag, and of renamed,
 * deleted and created images by name.
 */
using MobileClientXT.Domain;
using System;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Pictures
{
    public interface ISelectPicturesView : IView
    {
        void SelectImage(String name = null, bool added = false);
        void ImageRenamed(string name, string newName);
        void ImageDeleted(String name);
        void ImageCreated(String name);
    }
}
