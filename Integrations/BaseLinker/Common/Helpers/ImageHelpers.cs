/*
 * Handles image files for product galleries: it converts between files, Base64 and Image objects,
 * downloads URLs into the temp folder and makes thumbnails. It also shrinks photos to JPEGs of at
 * most about 1 MB and reads gallery indexes from BaseLinker CDN URLs. The file-writing methods
 * append their paths to the static _tempFiles list, which DeleteTempFiles later walks to remove
 * generated files and report the space freed. Both static fields are shared by all callers, so
 * retry counts and the temp list span every call.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace GALBEVIA.Integrations.BaseLinker.Common.Helpers
{
    public static class ImageHelpers
    {
        /// <summary>
        /// Licznik ponownych prób pobrania pliku.
        /// </summary>
        private static int retryCounter = 0;

        /// <summary>
        /// Lista plików tymczasowych
        /// </summary>
        private static List<string> _tempFiles = new List<string>();

        /// <summary>
        /// Compared with Uri.Host in GetImageStringType, but searched for anywhere in the URL text
        /// in GetBaseLinkerImageIndex.
        /// </summary>
        private static string STR_UPLOAD_BASELINKER = "upload.cdn.baselinker.com";

        public static string ImageToBase64(string path)
        {
            if (!File.Exists(path))
                return null;

            string base64String = null;

            // The image is loaded and saved again in its own RawFormat, so the Base64 text encodes
            // the encoder's output rather than a raw copy of the file.
            using (var image = Image.FromFile(path))
            {
                using (var m = new MemoryStream())
                {
                    image.Save(m, image.RawFormat);
                    {
                        byte[] imageBytes = m.ToArray();
                        base64String = Convert.ToBase64String(imageBytes);
                    }
                }
            }

            return base64String;
        }

        public static Image Base64ToImage(string base64String)
        {
            if (string.IsNullOrEmpty(base64String))
                return null;
            // Convert Base64 String to byte[]
            byte[] imageBytes = Convert.FromBase64String(base64String);
            // Left undisposed because GDI+ needs the stream open while the returned Image is in
            // use. Invalid Base64 throws FormatException before this line.
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

            // Convert byte[] to Image
            ms.Write(imageBytes, 0, imageBytes.Length);
            return Image.FromStream(ms, true);
        }

        /// <summary>
        /// Writes to the temp folder as &lt;fileName&gt;.&lt;extension&gt;, using a new GUID when
        /// no name is given; the default gives &lt;guid&gt;.Origin, which DeleteTempFiles
        /// recognizes. On failure it waits 500 ms, but only for a 403 message in Polish, and then
        /// retries.
        /// </summary>
        public static string UrlToTempImageFile(string url, string fileName = "", string extension = "Origin")
        {
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = Guid.NewGuid().ToString();
            }

            string tempPath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), fileName), extension);
            try
            {
                using (WebClient client = new WebClient())
                {
                    // Changes the protocol setting for the whole process, not only for this
                    // client.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    client.DownloadFile(url, tempPath);
                }

                _tempFiles.Add(tempPath);

                return tempPath;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("(403) Zabronione"))
                    Thread.Sleep(500);

                // Counter values 0 through 4 each allow one more attempt, so a URL that always
                // fails is tried six times before string.Empty is returned.
                if (retryCounter < 5)
                {
                    retryCounter++;
                    // A successful nested call has already added its path, so it is added again
                    // here. When the nested chain gave up, string.Empty is added instead.
                    var result = ImageHelpers.UrlToTempImageFile(url, fileName, extension);
                    retryCounter = 0;
                    _tempFiles.Add(result);
                    return result;
                }
                else
                {
                    retryCounter = 0;
                    return string.Empty;
                }
            }
        }

        public static string Base64ToTempImageFile(string base64String, string fileName = "", string extension = "Origin")
        {
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = Guid.NewGuid().ToString();
            }

            // Uses the same temp naming rules as UrlToTempImageFile. The path is registered only
            // if the file exists after Save.
            string tempPath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), fileName), extension);


            using (Image im = ImageHelpers.Base64ToImage(base64String))
            {
                im.Save(tempPath);
                if (!File.Exists(tempPath))
                    return null;

                _tempFiles.Add(tempPath);
                return tempPath;
            }
        }

        public static string ToTempImageFile(string originalPath, string FileName = "", string extension = "")
        {
            try
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    FileName = Guid.NewGuid().ToString();
                }

                // The default empty extension gives the copy none of the extensions that
                // DeleteTempFiles removes. An existing file at tempPath is overwritten, and a
                // missing source returns null.
                string tempPath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), FileName), extension);

                if (File.Exists(originalPath))
                {
                    File.Copy(originalPath, tempPath, true);
                    _tempFiles.Add(tempPath);
                    return tempPath;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wygenerowanie miniaturki.
        /// </summary>
        /// <param name="imageInfo">Informacje o zdj.</param>
        /// <param name="width">Szerokość miniaturki.</param>
        /// <param name="height">Wysokość miniaturki.</param>
        /// <returns>Ścieżka do wygenerowanego pliku.</returns>
        public static string GenerateThumb(PictureGalleryImageInformation imageInfo, double width, double height)
        {
            // An empty OriginalPath returns string.Empty and leaves ThumbinailPath unchanged.
            if (string.IsNullOrEmpty(imageInfo.OriginalPath))
            {
                return string.Empty;
            }

            using (Image image = Image.FromFile(imageInfo.OriginalPath))
            {
                double factor = 0;
                // The longer side sets the factor (height for square images), a zero target counts
                // as 1, and a factor below 1 becomes 1 so images are never enlarged. 4000x3000
                // with width 200 gives 200x150, while 100x50 stays 100x50.
                if (image.Size.Width > image.Size.Height)
                {
                    factor = image.Size.Width / (width == 0 ? 1 : width);
                }
                else
                {
                    factor = image.Size.Height / (height == 0 ? 1 : height);
                }

                int widthCalc = Convert.ToInt32(image.Size.Width / (factor < 1 ? 1 : factor));
                int heightCalc = Convert.ToInt32(image.Size.Height / (factor < 1 ? 1 : factor));

                using (Image thumb = image.GetThumbnailImage(widthCalc, heightCalc, () => { return false; }, IntPtr.Zero))
                {
                    // The GUID-named .thumb path is stored on imageInfo, registered and returned.
                    imageInfo.ThumbinailPath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), "thumb");
                    thumb.Save(imageInfo.ThumbinailPath);
                }
                _tempFiles.Add(imageInfo.ThumbinailPath);
                return imageInfo.ThumbinailPath;
            }
        }

        public static ImageStringType GetImageStringType(string imageString)
        {
            Uri uri;
            // URLs are checked before the local-file test. Only the exact host
            // STR_UPLOAD_BASELINKER makes a BaseLinkerUrl, and null or other unknown strings give
            // NotRecognized.
            if (Uri.TryCreate(imageString, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                if (uri.Host == STR_UPLOAD_BASELINKER)
                    return ImageStringType.BaseLinkerUrl;
                return ImageStringType.Url;
            }
            else if (File.Exists(imageString))
            {
                return ImageStringType.LocalFile;
            }

            return ImageStringType.NotRecognized;
        }

        public static int GetBaseLinkerImageIndex(string baseLinkerUrl)
        {
            Uri uri;

            if (!(Uri.TryCreate(baseLinkerUrl, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)))
            {
                return -1;
            }

            // The index is the text between the first '_' and the last '.' of the last segment:
            // "abc_3.jpg" gives start 4, end 5, text "3" and result 3. A missing '.', unparsable
            // text or a number above 15 gives -1.
            var splittedUrl = uri.Segments[uri.Segments.Count() - 1];
            var indexStart = splittedUrl.IndexOf('_') + 1;

            var indexEnd = splittedUrl.LastIndexOf('.');

            if (indexEnd - indexStart < 0)
                return -1;

            // Without '_', a .jpg on the BaseLinker host counts as index 0. Other names parse
            // everything before the '.', so "7.png" gives 7.
            if (indexStart == 0 && splittedUrl.Contains(".jpg") && baseLinkerUrl.Contains(STR_UPLOAD_BASELINKER))
                return 0;

            int result;

            if (int.TryParse(splittedUrl.Substring(indexStart, indexEnd - indexStart), out result))
            {
                if (result > 15)
                    return -1;

                return result;
            }
            return -1;
        }

        public static string NormalizeImage(string filePath, string newPath = "", int quality = 100, int maxWidth = 2560, int maxHeight = 2560)
        {
            bool overwriteFile = false;
            string newFilepathPreserved = newPath;

            // An empty newPath or one equal to filePath writes to filePath + "_1". That file is
            // later copied over the original and deleted, so the source file is replaced.
            if (newPath == string.Empty || filePath == newPath)
            {
                newPath = filePath + "_1";
                overwriteFile = true;
            }

            using (Image objBmpImage = Image.FromFile(filePath))
            {
                //calculate aspect ratio
                int photoWidth = objBmpImage.Width;
                int photoHeight = objBmpImage.Height;
                float aspect = (float)maxWidth / (float)photoWidth;
                float aspectHeight = (float)maxHeight / (float)photoHeight;
                // The smaller ratio makes both sides fit: 5120x2560 within 2560x2560 gives scale
                // 0.5 and a 2560x1280 result.
                float scale = Math.Min(aspect, aspectHeight);
                int newWidth = (int)(photoWidth * scale);
                int newHeight = (int)(photoHeight * scale);



                // A photo that already fits keeps its size instead of being enlarged.
                if (scale > 1)
                {
                    newWidth = photoWidth;
                    newHeight = photoHeight;
                }

                //Perform Image Resizing if any specified
                using (Bitmap newImage = new Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb))
                {
                    using (Graphics graph = Graphics.FromImage(newImage))
                    {
                        graph.CompositingQuality = CompositingQuality.HighQuality;
                        graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graph.SmoothingMode = SmoothingMode.HighQuality;
                        graph.DrawImage(objBmpImage, 0, 0, newWidth, newHeight);
                    }



                    //Save jpeg file with quality setting
                    ImageCodecInfo jpgEncoder = ImageHelpers.GetEncoderInfo(ImageFormat.Jpeg);

                    System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, quality);
                    myEncoderParameters.Param[0] = myEncoderParameter;
                    newImage.Save(newPath, jpgEncoder, myEncoderParameters);
                }
            }

            FileInfo fileInfo = new FileInfo(newPath);

            // Over 1 MB (1,048,576 bytes), the original is re-encoded at 5 lower quality into the
            // same newPath, giving 100, 95, 90 and so on. The nested call does not overwrite
            // because its newPath differs from filePath.
            if (ImageHelpers.ConvertBytesToMegabytes(fileInfo.Length) > 1)
            {
                newPath = ImageHelpers.NormalizeImage(filePath, newPath, quality - 5, maxWidth, maxHeight);
            }

            //nadpisanie obrazu
            if (overwriteFile)
            {
                File.Copy(newPath, filePath, true);
                File.Delete(newPath);

                // Both branches return filePath, because newFilepathPreserved is non-empty here
                // only when it equalled filePath.
                if (newFilepathPreserved != string.Empty)
                {
                    newPath = newFilepathPreserved;
                }
                else
                {
                    newPath = filePath;
                }
            }

            _tempFiles.Add(newPath);

            return newPath;

        }

        private static ImageCodecInfo GetEncoderInfo(ImageFormat format)
        {
            // SingleOrDefault gives null when no codec has a matching FormatID and throws when
            // more than one does.
            return ImageCodecInfo.GetImageDecoders().SingleOrDefault(c => c.FormatID == format.Guid);
        }

        private static double ConvertBytesToMegabytes(long bytes)
        {
            // 1,572,864 bytes gives 1.5.
            return (bytes / 1024f) / 1024f;
        }

        public static string DeleteTempFiles()
        {
            // Only names ending in .thumb, .Origin or .temp that are longer than 36 characters are
            // deleted; a 36-character GUID plus an extension qualifies. All other entries stay in
            // the list.
            if (_tempFiles == null || _tempFiles.Count == 0)
                return string.Empty;

            // The array snapshot lets _tempFiles shrink during the loop. Duplicate paths are
            // counted twice in the totals.
            var fileInfos = _tempFiles.Where(x => !string.IsNullOrEmpty(x)).Select(x => new FileInfo(x)).ToArray();
            int deleteFileCounter = 0;
            int fileCounter = fileInfos.Count();
            long fileSum = fileInfos.Where(file => file.Exists).Sum(file => file.Length);
            long filesDeleteReleaseSum = 0L;

            foreach (var file in fileInfos)
            {
                if ((file.Name.EndsWith(".thumb"))
                    || file.Name.EndsWith(".Origin")
                    || file.Name.EndsWith(".temp"))
                {
                    // For now prolongation above 36 is value defines any artificial generated name
                    if (file.Name.Length > 36)
                    {
                        if (File.Exists(file.FullName))
                        {
                            // The size is read before deleting. An IOException, such as a file
                            // still in use, keeps the entry for a later call, and other exceptions
                            // propagate.
                            long fileSize = file.Length;
                            try
                            {
                                File.Delete(file.FullName);
                                filesDeleteReleaseSum += fileSize;
                                _tempFiles.Remove(file.FullName);
                                deleteFileCounter++;
                            }
                            catch (IOException)
                            {
                            }
                        }
                        else
                        {
                            _tempFiles.Remove(file.FullName);
                        }
                    }
                }
            }

            StringBuilder summaryInformation = new StringBuilder();
            summaryInformation.AppendLine(string.Format("- usunięto łącznie {0} z {1} plików tymczasowych", deleteFileCounter, fileCounter));
            // The int casts truncate, so 1.9 MB is reported as 1MB.
            summaryInformation.AppendLine(string.Format("Zwolniono : {0}MB z {1}MB", (int)ConvertBytesToMegabytes(filesDeleteReleaseSum), (int)ConvertBytesToMegabytes(fileSum)));
            return summaryInformation.ToString();
        }
    }
}
