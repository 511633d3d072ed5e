/*
 * Holds process-wide settings for the BaseLinker integration as public static fields, so any code
 * can read or overwrite them at any time, and every reader sees the last value written.
 */
using System;
using System.Collections.Generic;

namespace GALBEVIA.Integrations.BaseLinker.Common.Config
{
    public static class ConfigCommon
    {
        #region Variables

        /// <summary>
        /// Unlike the other fields this list has no initializer, so it stays null until some code
        /// assigns it.
        /// </summary>
        public static List<string> AvaiableMethods;
        public static bool Loaded = false;
        public static string BaseUrl = @"https://api.baselinker.com/connector.php";
        public static string Token = "";
        public static string MainCategoryname = "Main";
        public static string DefaultStorageId = "bl_1";
        public static int ContractorId = -1;

        public static bool NormalizeImagesBeforeUpload = false;
        public static Int32? StatusId = null;
        public static int DeliveryCostArticleId = -1;

        public static Int32 GetAmountOfPing = 100;
        public static Int32 GetOrdersFromPastNumberOfDays = -7;
        public static DateTime LastAutoDownloadOrdersDate = DateTime.MinValue;
        public static Int32 LastAutoDownloadOrderId = 0;

        #endregion Variables

        public static string lastOptionOnTheList = "rbWszystkie";
    }
}
