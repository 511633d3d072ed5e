/*
 * Loads every row of the ecommerce_settings key/value table into a cached dictionary when
 * constructed, copies the known keys into public properties, and loads the discount profile
 * number-to-name map. SaveSettings compares incoming values with that cache and passes only new or
 * changed keys to SaveKeyValue, which updates or inserts the row and then updates the cache.
 * GetSetting and SetSetting reach the public properties by name through reflection. They change
 * nothing in the database or the cache.
 */
using System.Data;
using Dapper;
using System.Linq;
using System;
using SelroTro.MotoDB;
using GALBEVIA.ECommerce.Settings;
using Newtonsoft.Json;
using System.Reflection;
using System.Collections.Generic;
using System.Text;

namespace GALBEVIA.ECommerce.Settings
{
    public class ECommerceSettings
    {
        /// <summary>
        /// Raw values keyed by setting_key, as read from the table or as last saved; SaveSettings
        /// and SaveKeyValue use it to tell new keys from existing ones.
        /// </summary>
        private Dictionary<string, object> _settings;

        public string Login { get; set; }
        public string Password { get; set; }
        public string DiscountProfileName { get; set; }
        public bool ShowMigrator { get; set; }
        public string BaseLinkerConfigJson { get; set; }
        public string GeneralWarehouseConfigJson { get; set; }
        private Dictionary<int, String> _discountProfileNames { get; set; }

        public ECommerceSettings()
        {
          ReloadSettings();

          // With no dictionary, the properties keep their defaults (null strings, false) and the
          // discount map stays null.
          if (_settings == null)
            return;

          Login = (_settings.ContainsKey("Login")) ? _settings["Login"].ToString() : "";
          Password = (_settings.ContainsKey("Password")) ? _settings["Password"].ToString() : "";
          DiscountProfileName = (_settings.ContainsKey("DiscountProfileName")) ? _settings["DiscountProfileName"].ToString() : "";
          // Convert.ToBoolean on a string accepts only "True" or "False" in any letter case and
          // throws FormatException for anything else, such as "1".
          ShowMigrator = (_settings.ContainsKey("ShowMigrator")) ? Convert.ToBoolean(_settings["ShowMigrator"]) : false;
          BaseLinkerConfigJson = (_settings.ContainsKey("BaseLinkerConfigJson")) ? _settings["BaseLinkerConfigJson"].ToString() : "";
          GeneralWarehouseConfigJson = (_settings.ContainsKey("GeneralWarehouseConfigJson")) ? _settings["GeneralWarehouseConfigJson"].ToString() : "";
          // GetDiscountProfileNames returns JSON whose int keys became strings, e.g. {1:"A"}
          // becomes {"1":"A"}, and deserializing into Dictionary<int, string> turns them back into
          // ints.
          _discountProfileNames = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, String>>(GetDiscountProfileNames());
          }

        private void ReloadSettings()
        {
            using (IDbConnection conn = SVDBManager.OpenConnection())
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT setting_key ,setting_value FROM ecommerce_settings");

                // ToDictionary throws ArgumentException if two rows share a setting_key, which
                // stops the constructor.
                _settings = conn.Query(query.ToString()).ToDictionary(row => (string)row.setting_key, row => (object)row.setting_value);
            }
        }

        public void SaveSettings(Dictionary<string, object> newSettings)
        {
            foreach (KeyValuePair<string, object> newSetting in newSettings)
            {
                // A key is written when it is absent or when the cached value differs from the new
                // value's string form. A cached "5" against a new long 5 is skipped, but after a
                // save the cache holds the original object, so a cached bool true never equals
                // "True" and is written again. A null value throws NullReferenceException here.
                if (!_settings.ContainsKey(newSetting.Key) || !_settings[newSetting.Key].Equals(newSetting.Value.ToString()))
                {
                    SaveKeyValue(newSetting.Key, newSetting.Value);
                }
            }
        }

        public void SaveSettings(string newSettingsJson)
        {
            // Newtonsoft yields long, double, bool or string for JSON primitives, and their
            // ToString forms are what get stored.
            var settings = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(newSettingsJson);
            SaveSettings(settings);
        }

        private void SaveKeyValue(string key, object value)
        {
            using (IDbConnection conn = SVDBManager.OpenConnection())
            {
               StringBuilder query;

                // The cache, not the database, decides between UPDATE and INSERT, so it must match
                // the table when this runs.
                if (_settings.ContainsKey(key))
                {
                    query = new StringBuilder();
                    query.AppendLine("UPDATE ecommerce_settings ");
                    query.AppendLine("SET setting_value = :value ");
                    query.AppendLine("WHERE setting_key = :key ");

                    conn.Execute(query.ToString(), new { key = key, value = value.ToString() });
                    // The cache keeps the original object rather than its string, which affects
                    // later comparisons in SaveSettings.
                    _settings[key] = value;
                }
                else
                {
                    query = new StringBuilder();
                    query.AppendLine("INSERT INTO ecommerce_settings (setting_key,setting_value)");
                    query.AppendLine("VALUES (:key , :value )");

                    conn.Execute(query.ToString(), new { key = key, value = value.ToString() });
                    _settings.Add(key, value);
                }
          }
        }

        public string GetDiscountProfileNames()
        {
            using (IDbConnection conn = SVDBManager.OpenConnection())
            {
                var query = "SELECT nr_profilu, nazwa FROM s_profil_rabatowy";

                // Throws if two profiles share nr_profilu; the result is JSON text that the
                // constructor parses back into a dictionary.
                return Newtonsoft.Json.JsonConvert.SerializeObject(conn.Query(query).ToDictionary(row => (int)row.nr_profilu, row => (string)row.nazwa));
            }
        }

        public object GetSetting(string nameOfEcommerceSettingsPublicProperty)
        {
            if (string.IsNullOrWhiteSpace(nameOfEcommerceSettingsPublicProperty))
                return null;

            PropertyInfo[] properties = this.GetType().GetProperties();

            try
            {
                // Single throws when no public property has exactly this case-sensitive name, so
                // an unknown name returns null. Private members such as _discountProfileNames are
                // never found.
                return properties.Where(p => p.Name == nameOfEcommerceSettingsPublicProperty).Single().GetValue(this, null);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SetSetting(string nameOfEcommerceSettingsPublicProperty, object value)
        {
            if (string.IsNullOrWhiteSpace(nameOfEcommerceSettingsPublicProperty))
                return;

            PropertyInfo[] properties = this.GetType().GetProperties();

            try
            {
                // An unknown name (InvalidOperationException) or a value of the wrong type
                // (ArgumentException) is rethrown to the caller.
                properties.Where(p => p.Name == nameOfEcommerceSettingsPublicProperty).Single().SetValue(this, value, null);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
