using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using System;
using System.Text;

namespace GALBEVIA.Integrations.BaseLinker.Common.Helpers
{
    /// <summary>
    /// Image paths and name for one product picture; Index is computed from Name on first read and
    /// then cached.
    /// </summary>
    [Serializable]
    public class PictureGalleryImageInformation
    {
        /// <summary>
        /// Indeks na baseLinkerze, wskazuje czy obraz jest częścią galerii danego produktu
        /// </summary>
        private int? _index = null;

        /// <summary>
        /// Oryginalna ścieżka do obrazka.
        /// </summary>
        public string OriginalPath { get; set; }

        /// <summary>
        /// Przetworzona ścieżka do obrazki operacje dokonywane są na pliku tymczasowym.
        /// </summary>
        public string TempPath { get; set; }

        /// <summary>
        /// Ścieżka do miniaturki obrazu.
        /// </summary>
        public string ThumbinailPath { get; set; }

        /// <summary>
        /// Nazwa załącznika w bazie danych.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Indeks na baseLinkerze, wskazuje czy obraz jest częścią galerii danego produktu
        /// </summary>
        public int? Index
        {
            get
            {
                if (_index == null)
                {
                    // -2 means the name is not a BaseLinker CDN URL, and -1 means the URL index
                    // could not be read. Both results are cached, so later changes to Name do not
                    // update Index.
                    _index = GetIndex(this.Name);
                }

                return _index;
            }
        }

        public int GetIndex(string name)
        {
            if (ImageHelpers.GetImageStringType(name) != ImageStringType.BaseLinkerUrl)
                return -2;

            return ImageHelpers.GetBaseLinkerImageIndex(name);
        }
		
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("OriginalPath \t: " + (OriginalPath ?? "null"));
            sb.AppendLine("TempPath \t\t: " + (TempPath ?? "null"));
            sb.AppendLine("ThumbinailPath \t: " + (ThumbinailPath ?? "null"));
            sb.AppendLine("Name \t\t\t: " + (Name ?? "null"));
            return sb.ToString();
        }

        /// <summary>
        /// Empty only when all four string fields are null or empty.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(OriginalPath)
                    && string.IsNullOrEmpty(TempPath)
                    && string.IsNullOrEmpty(ThumbinailPath)
                    && string.IsNullOrEmpty(Name);
        }
    }
}
