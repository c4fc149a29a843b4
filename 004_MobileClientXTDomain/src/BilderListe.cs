/*
 * Builds the list of image attachments for display, each backed by a JPEG file in the document
 * cache directory. BilderListe keeps only the image attachments, on first access, and creates one
 * ImageContentProvider for each, giving all of them the same snapshot of cache file names. A
 * provider reuses the first cached file whose name contains the attachment id and reads width and
 * height back from that name. Otherwise it loads the bytes, removes the orientation property,
 * rotates, resizes to a 1000 by 1000 bound and saves a new file named id-width-height.jpg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MobileClientXT.Foundation;
using NLog;

namespace MobileClientXT.Domain
{
    public class BilderListe
    {
        private readonly Func<AttachedFile, byte[]> getAttachedFileContent;
        private List<ImageContentProvider> attachedFilesImages;

        public BilderListe(List<AttachedFile> attachedFiles,
                           Func<AttachedFile, byte[]> getAttachedContent,
                           CommonUtils.ImageOrientation orientation = CommonUtils.ImageOrientation.standard)
        {
            AttachedFiles = attachedFiles ?? new List<AttachedFile>();
            getAttachedFileContent = getAttachedContent;
            Orientation = orientation;
        }

        public CommonUtils.ImageOrientation Orientation { get; set; }

        public List<AttachedFile> AttachedFiles { get; private set; }

        public List<ImageContentProvider> AttachedFilesImages
        {
            get
            {
                // The list is built once and cached. Changes to AttachedFiles or Orientation after
                // the first read do not rebuild it.
                if (attachedFilesImages == null)
                {
                    // The directory is listed only once, so a file written by one provider in this
                    // pass is not in the snapshot that later providers search.
                    var tempFiles = Directory.EnumerateFiles(CommonUtils.GetDocumentCacheDirectory(true)).ToArray();

                    //Aus der Liste der Dateien nur CICO-Images holen und als ImageContentProvider zurückgeben
                    attachedFilesImages =
                        AttachedFiles.Where(p => p.FileType == AttachedFileType.afImage)
                                     .Select(af => new ImageContentProvider(af, getAttachedFileContent, Orientation, tempFiles)).ToList();
                }

                return attachedFilesImages;
            }
        }
    }

    public class ImageContentProvider
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly Func<AttachedFile, byte[]> getAttachedFileContent;
        private readonly CommonUtils.ImageOrientation orientation;

        public ImageContentProvider(AttachedFile fileInfo,
                                    Func<AttachedFile, byte[]> getAttachedContent,
                                    CommonUtils.ImageOrientation orientation,
                                    string[] tempImageFiles)
        {
            FileInfo = fileInfo;
            getAttachedFileContent = getAttachedContent;
            this.orientation = orientation;

            try
            {
                var tempFile = FindTemporaryImage(fileInfo.Id, tempImageFiles);

                if (string.IsNullOrEmpty(tempFile))
                {
                    //Bild als Temporäre Datei auf der Festplatte ablegen
                    using (var img = LoadPictureContent(fileInfo))
                    {
                        CommonUtils.RemoveOrientationProperty(img, false);
                        CommonUtils.RotateFlip(img, orientation);

                        // The resized size, not the original one, goes into the properties and the
                        // file name.
                        var res = CommonUtils.Resize(img as System.Drawing.Bitmap, 1000, 1000, true);
                        Width = res.Width;
                        Height = res.Height;

                        // The else branch parses this name back. For example, abc-800-600.jpg
                        // splits into abc, 800 and 600, which gives Width 800 and Height 600.
                        FileName = Path.Combine(CommonUtils.GetDocumentCacheDirectory(true), $"{fileInfo.Id}-{Width}-{Height}.jpg");
                        res.Save(FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        res.Dispose();
                    }
                }
                else
                {
                    //Temporäre Datei verwenden
                    FileName = tempFile;
                    var s = Path.GetFileNameWithoutExtension(tempFile).Split('-');

                    // If the name has fewer than three dash-separated parts, Width and Height stay
                    // at 0.
                    if (s.Length >= 3)
                    {
                        Width = Convert.ToInt32(s[1]);
                        Height = Convert.ToInt32(s[2]);
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                // Failures are only logged, so the provider is still created, possibly without a
                // FileName or sizes.
                logger.Error("Es konnten nicht alle Bilder geladen werden, der Speicher ist voll. 20170505085843");
            }
            catch (Exception ex)
            {
                logger.Error("Verkleinerung des Bildes war nicht erfolgreich. 20170713152135", ex);
            }
        }

        public AttachedFile FileInfo { get; private set; }

        public string FileName { get; private set; }

        public int Height { get; private set; }

        public int Width { get; private set; }

        private System.Drawing.Image LoadPictureContent(AttachedFile pic)
        {
            // Without a content delegate, the thumbnail bytes are decoded instead of the full
            // content.
            var content = getAttachedFileContent != null ? getAttachedFileContent(pic) : pic.Thumbnail;

            return System.Drawing.Image.FromStream(new MemoryStream(content));
        }

        private string FindTemporaryImage(string id, string[] tempImageFiles)
        {
            //Erste Datei zur gefundenen ID wird verwendet
            return tempImageFiles.FirstOrDefault(fn => fn.Contains(id));
        }
    }
}
