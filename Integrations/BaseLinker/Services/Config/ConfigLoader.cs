/*
 * Saves the static ConfigCommon settings as one flat JSON object, both in the e-commerce settings
 * store and in a backup file, and reads them back. Load tries the settings store first and reads
 * the file only when ConfigCommon.Loaded is still false afterwards. Every load first resets all
 * fields to defaults through CleanConfig. It then copies each top-level JSON property whose name
 * matches a public static, non-constant ConfigCommon field, so the keys written by GetJson must
 * stay equal to the field names. Save writes the same GetJson output to the store first and then
 * to the file.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.ECommerce.Service;

namespace GALBEVIA.Integrations.BaseLinker.Services.Config
{
    public static class ConfigLoader
    {
        /// <summary>
        /// The path is computed once, from Environment.CurrentDirectory at the time the class is
        /// first used, so a later change of working directory does not move the file.
        /// </summary>
        static private string _path = Path.Combine(Environment.CurrentDirectory, "BaseLinkerConfigCommon.cfg");

        static public string ConfigFilePath
        {
            get
            {
                return _path;
            }
        }

        /// <summary>
        /// Returns the JSON it wrote so callers can show or reuse it; GetJson runs first and may
        /// write default values into ConfigCommon as a side effect.
        /// </summary>
        static public string SaveToJsonFile()
        {
            var json = GetJson();

            try
            {
                File.WriteAllText(_path, json);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return json;
        }

        /// <summary>
        /// The JSON is assigned to the BaseLinkerConfigJson property and also passed to
        /// SaveSettings in a one-entry dictionary under the same name, which is the property
        /// Config_FromDb reads back.
        /// </summary>
        static public void SaveToDb()
        {
            var json = GetJson();
            try
            {
                var settings = new ECommerceSettingsService();

                settings.BaseLinkerConfigJson = json;

                var dict = new Dictionary<string, object>{
                    { "BaseLinkerConfigJson", json }
                };
                settings.SaveSettings(dict);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Config_FromJson returns early for an empty string and sets Loaded only after parsing, so
        /// an empty database value leaves Loaded false and the file is tried; passing "" makes
        /// Config_FromJson read the file at _path.
        /// </summary>
        static public void Load()
        {
            Config_FromDb();

            if(Common.Config.ConfigCommon.Loaded == false)
            {
                Config_FromJson("");
            }
        }

        /// <summary>
        /// The database is written before the file, so if the database save throws, the backup file
        /// is not touched.
        /// </summary>
        static public string Save()
        {
            // zawsze zapisuje do db
            SaveToDb();

            // zapisuje do json zapasowo (mogą być różnice)
            return SaveToJsonFile();
        }

        /// <summary>
        /// Keys are added in a fixed order. An empty DefaultStorageId or BaseUrl, or a null
        /// AvaiableMethods, is replaced by a default that is also written back into ConfigCommon,
        /// so calling GetJson changes the live configuration. Example: right after CleanConfig,
        /// DefaultStorageId is empty, so the output contains "bl_1" and ConfigCommon now holds
        /// "bl_1" as well.
        /// </summary>
        static public string GetJson()
        {
            JObject o = new JObject();

            o.Add("Token", ConfigCommon.Token);

            if (String.IsNullOrEmpty(ConfigCommon.DefaultStorageId))
            {
                Common.Config.ConfigCommon.DefaultStorageId = "bl_1";
            }
            o.Add("DefaultStorageId", ConfigCommon.DefaultStorageId);

            if (String.IsNullOrEmpty(ConfigCommon.BaseUrl))
            {
                Common.Config.ConfigCommon.BaseUrl = "https://api.baselinker.com/connector.php";
            }
            o.Add("BaseUrl", ConfigCommon.BaseUrl);

            o.Add("MainCategoryname", ConfigCommon.MainCategoryname);

            if (ConfigCommon.AvaiableMethods == null)
            {
                ConfigCommon.AvaiableMethods = new List<string>() { "default" };
            }
            // JToken.FromObject turns the list into a JSON array. After CleanConfig the list is
            // empty rather than null, so it is written as [] and not replaced by ["default"].
            o.Add("AvaiableMethods", JToken.FromObject(ConfigCommon.AvaiableMethods));

            o.Add("ContractorId", ConfigCommon.ContractorId);
            o.Add("DeliveryCostArticleId", ConfigCommon.DeliveryCostArticleId);       

            o.Add("NormalizeImagesBeforeUpload", ConfigCommon.NormalizeImagesBeforeUpload);

            // Each value is written as whatever CLR type its field holds; Config_FromJson converts
            // it back with ToObject using the field's declared type.
            o.Add("GetOrdersFromPastNumberOfDays", ConfigCommon.GetOrdersFromPastNumberOfDays);
            o.Add("GetAmountOfPing", ConfigCommon.GetAmountOfPing);
            o.Add("LastAutoDownloadOrdersDate", ConfigCommon.LastAutoDownloadOrdersDate);
            o.Add("LastAutoDownloadOrderId", ConfigCommon.LastAutoDownloadOrderId);

            o.Add("StatusId", ConfigCommon.StatusId);

            var result = o.SelectTokens("$..*")
              .Where(t => !t.HasValues)
              .ToDictionary(t => t.Path, t => t.ToString());

            return o.ToString();
        }
        /// <summary>
        /// An empty argument means read the file at _path, and a missing or empty file returns
        /// without touching ConfigCommon or Loaded. A non-empty argument is parsed directly, which
        /// is how Config_FromDb hands over the stored text.
        /// </summary>
        static public void Config_FromJson(string json = "")
        {
            if (String.IsNullOrEmpty(json))
            {
                if(File.Exists(_path) == false)
                {
                    return;
                }
                json = File.ReadAllText(_path);
                if( String.IsNullOrEmpty(json) )
                {
                    return;
                }
            }
            // The reset happens before parsing, so any field absent from the JSON ends up at its
            // CleanConfig default rather than keeping an earlier value.
            CleanConfig();

            JObject jObject = JsonConvert.DeserializeObject<JObject>(json);

            foreach (FieldInfo field in (typeof(ConfigCommon).GetFields(BindingFlags.Static | BindingFlags.Public)))
            {
                // Constant fields report IsLiteral and cannot be assigned through reflection, so
                // they are skipped.
                if (field.IsLiteral == true)
                {
                    continue;
                }

                // The bare field name selects a top-level property of that name; when no such key
                // exists, the field keeps its CleanConfig value.
                var jToken = jObject.SelectToken(field.Name);

                if (jToken == null)
                {
                    continue;
                }

                // ToObject converts the token to the field's declared type. A value that cannot be
                // converted throws and ends the loop before Loaded is set to true.
                field.SetValue(null, jToken.ToObject(field.FieldType));
            }
            Common.Config.ConfigCommon.Loaded = true;

        }
        static public void Config_FromDb()
        {
            string json = new ECommerceSettingsService().BaseLinkerConfigJson;
            Config_FromJson(json);
        }

        /// <summary>
        /// Defines the values every load starts from, for example GetOrdersFromPastNumberOfDays -7,
        /// GetAmountOfPing 100, and -1 for ContractorId and DeliveryCostArticleId. An existing
        /// AvaiableMethods list is cleared in place, so any code holding that same list also sees
        /// it emptied.
        /// </summary>
        static public void CleanConfig()
        {
            if(ConfigCommon.AvaiableMethods == null)
            {
                ConfigCommon.AvaiableMethods = new List<string>();
            }
            else
            {
                ConfigCommon.AvaiableMethods.Clear();
            }                   

            ConfigCommon.BaseUrl = String.Empty;
            ConfigCommon.Token = String.Empty;
            ConfigCommon.MainCategoryname = "Main";
            ConfigCommon.DefaultStorageId = String.Empty;

            ConfigCommon.ContractorId = -1;
            ConfigCommon.DeliveryCostArticleId = -1;

            ConfigCommon.NormalizeImagesBeforeUpload = false;

            ConfigCommon.GetOrdersFromPastNumberOfDays = -7;
            ConfigCommon.GetAmountOfPing = 100;
            ConfigCommon.LastAutoDownloadOrdersDate = DateTime.MinValue;
            ConfigCommon.LastAutoDownloadOrderId = 0;

            ConfigCommon.StatusId = null;

        }
    }
}
