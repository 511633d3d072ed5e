/*
 * Keeps warehouse stock settings in static fields shared by every WarehouseConfigMonoState object,
 * so all instances read and write the same values; WarehouseConfigInstance is a plain per-object
 * copy of them. A WarehouseConfigMonoState built with loadFromDbIfNessesery loads the stored JSON
 * from the e-commerce settings the first time it is needed, or again when a reload is forced.
 * Every load resets all values through CleanConfig, which also rebuilds the warehouse list from
 * StocksBaseLinkerService, and then overwrites properties by name from the JSON. FromGlobal and
 * FromInstance copy values between the two forms, and both types serialise with the same property
 * names.
 */
using System;
using System.Collections.Generic;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using Newtonsoft.Json;
using System.Linq;
using GALBEVIA.ECommerce.Service;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Services.Config 
{
    /// <summary>
    /// Holds the same properties as WarehouseConfigMonoState under the same names, so JSON from
    /// either type uses the same keys.
    /// </summary>
    public class WarehouseConfigInstance
    {
        public int MinimumStock { get; set; }
        public int MaximumStock { get; set; }
        public int FixedStock { get; set; }
        public bool IgnoreMinimumStock { get; set; }
        public bool IgnoreMaximumStock { get; set; }
        public bool IgnoreFixedStock { get; set; }
        public List<Warehouse> WarehousesSettings { get; set; }
        public bool ConfigLoaded { get; set; }

        public WarehouseConfigInstance()
        {

        }

        /// <summary>
        /// Constructing the shared object with true loads from the database when the shared state
        /// is not yet loaded, so this call may reach the settings store. The list copied here is a
        /// new List, so adding or removing entries does not change the shared list; the method
        /// returns this.
        /// </summary>
        public WarehouseConfigInstance FromGlobal()
        {
            var config = new WarehouseConfigMonoState(true);

            this.MinimumStock = config.MinimumStock;
            this.MaximumStock = config.MaximumStock;
            this.FixedStock = config.FixedStock;
            this.IgnoreMinimumStock = config.IgnoreMinimumStock;
            this.IgnoreMaximumStock = config.IgnoreMaximumStock;
            this.IgnoreFixedStock = config.IgnoreFixedStock;
            this.WarehousesSettings = new List<Warehouse>(config.WarehousesSettings);
            this.ConfigLoaded = config.ConfigLoaded;

            return this;
        }
        /// <summary>
        /// Returns a new deserialised object instead of filling this one, so the caller must use
        /// the return value; a null or empty string throws ArgumentNullException.
        /// </summary>
        public WarehouseConfigInstance FromJson(string json)
        {
            if (String.IsNullOrEmpty(json))
            {
                throw new ArgumentNullException("json", "Nie można utworzyć instancji klasy z pustego Json-a ");
            }
            return JsonConvert.DeserializeObject<WarehouseConfigInstance>(json);
        }
        /// <summary>
        /// Serialises every public property, including ConfigLoaded.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    /// <summary>
    /// Every backing field is static, so setting a value through any instance changes it for all of
    /// them.
    /// </summary>
    public class WarehouseConfigMonoState
    {
        /// <summary>
        /// These starting values match what CleanConfig sets, except the list, which stays null
        /// until CleanConfig or the setter assigns it.
        /// </summary>
        static private bool _ignoreFixedStock = false;
        static private int _fixedStock = 0;

        static private int _minimumStock = 0;
        static private int _maximumStock = 0;

        static private bool _ignoreMinimumStock = true;
        static private bool _ignoreMaximumStock = true;
        
        static private List<Warehouse> _warehousesSettings;
        static private bool _configLoaded = false;
        public int MinimumStock
        {
            get
            {
                return _minimumStock;
            }
            set
            {
                _minimumStock = value;
            }
        }
        public int MaximumStock
        {
            get
            {
                return _maximumStock;
            }
            set
            {
                _maximumStock = value;
            }
        }
        public int FixedStock
        {
            get
            {
                return _fixedStock;
            }
            set
            {
                _fixedStock = value;
            }
        }
        /// <summary>
        /// jezeli true, to zachowuje sie jakby MinimumStock == 0 (Na stanie jest stan wyslijl, nie wyslałem)
        /// </summary>
        public bool IgnoreMinimumStock
        {
            get
            {
                return _ignoreMinimumStock;
            }
            // Setting true also forces MinimumStock to 0, while false leaves it unchanged. A
            // MinimumStock value assigned before IgnoreMinimumStock = true is therefore lost.
            set
            {
                if (value == true)
                {
                    MinimumStock = 0;
                }
                _ignoreMinimumStock = value;
            }
        }
        /// <summary>
        /// jezeli true, to zachowuje sie jakby MaximumStock == 0 (Na stanie jest stan : wyslłem, nie zgłaszaj problemu)
        /// </summary>
        public bool IgnoreMaximumStock
        {
            get
            {
                return _ignoreMaximumStock;
            }
            // Same rule as IgnoreMinimumStock: true zeroes MaximumStock, and false leaves it
            // alone.
            set
            {
                if(value == true)
                {
                    MaximumStock = 0;
                }
                _ignoreMaximumStock = value;
            }
        }
        /// <summary>
        /// jeżeli true, to zachowuje sie jakby FixedStock == 0 (nie zwracaj na to uwagi)
        /// </summary>
        public bool IgnoreFixedStock
        {
            get
            {
                return _ignoreFixedStock;
            }
            // True zeroes FixedStock; FixedStock keeps any value assigned after this setter runs.
            set
            {
                if (value == true)
                {
                    FixedStock = 0;
                }
                _ignoreFixedStock = value;
            }
        }
        public List<Warehouse> WarehousesSettings
        {
            get
            {
                return _warehousesSettings;
            }
            set
            {
                _warehousesSettings = value;
            }
        }
        public bool ConfigLoaded
        {
            get
            {
                return _configLoaded;
            }
            set
            {
                _configLoaded = value;
            }
        }
        /// <summary>
        /// Loads when the shared state is not loaded and loadFromDbIfNessesery is true.
        /// forceReloadFromDb reloads even an already loaded state, and isLoaded stops a second load
        /// when the first branch already ran. Example: (false) never loads, and (true, true) on an
        /// unloaded state loads exactly once.
        /// </summary>
        public WarehouseConfigMonoState(bool loadFromDbIfNessesery, bool forceReloadFromDb = false)
        {
            bool isLoaded = false;

            if (!ConfigLoaded & loadFromDbIfNessesery)
            {
                LoadFromDb();
                isLoaded = true;    // nie wymagane dalsze ładowanie
            }

            if(forceReloadFromDb && !isLoaded)
            {
                LoadFromDb();
            }
            return;
        }
        /// <summary>
        /// Serialises the shared static values through this instance's public properties, including
        /// ConfigLoaded.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
        /// <summary>
        /// Stores the JSON under GeneralWarehouseConfigJson, the same property that LoadFromDb
        /// reads.
        /// </summary>
        public void SaveToDb()
        {
            var json = this.ToJson();

            var settings = new ECommerceSettingsService();
            settings.GeneralWarehouseConfigJson = json;

            var dict = new Dictionary<string, object>{
                { "GeneralWarehouseConfigJson", json }
            };
            settings.SaveSettings(dict);
        }
        /// <summary>
        /// ConfigLoaded becomes true even when the stored JSON is empty; the state then holds the
        /// CleanConfig defaults and the warehouse list built by the service.
        /// </summary>
        public void LoadFromDb()
        {
            var settings = new ECommerceSettingsService();

            SetFromJson(settings.GeneralWarehouseConfigJson);
            ConfigLoaded = true;

        }
        /// <summary>
        /// The reset runs before the empty check, so an empty string still resets the shared state
        /// and rebuilds the warehouse list. Properties are matched by name against top-level JSON
        /// keys, and any key that is missing leaves its CleanConfig value.
        /// </summary>
        public void SetFromJson(string json)
        {
            CleanConfig();

            if (String.IsNullOrEmpty(json))
            {
                return;
            }

            JObject jObject = JsonConvert.DeserializeObject<JObject>(json);

            // GetProperties also returns ConfigLoaded, so a stored "ConfigLoaded" key sets that
            // flag too. The order in which properties are applied matters, because an Ignore flag
            // set to true after its stock value zeroes that value.
            foreach (PropertyInfo property in typeof(WarehouseConfigMonoState).GetProperties())
            {
                var jToken = jObject.SelectToken(property.Name);

                if (jToken == null)
                {
                    continue;
                }

                // The list is deserialised from the token's text as List<Warehouse>, and the
                // assignment replaces the list that CleanConfig built.
                if (property.Name == "WarehousesSettings")
                {
                    this.WarehousesSettings = JsonConvert.DeserializeObject<List<Warehouse>>(jToken.ToString());
                    continue;
                }
                property.SetValue(this, jToken.ToObject(property.PropertyType), null);
            }
        }
        /// <summary>
        /// An existing list is cleared in place, which empties it for any other holder, and it is
        /// then replaced by a newly built list. The stock values are zeroed before the Ignore flags
        /// are set, so the setters' zeroing changes nothing here.
        /// </summary>
        public void CleanConfig()
        {
            if(this.WarehousesSettings == null)
            {
                this.WarehousesSettings = new List<Warehouse>();
            }
            else
            {
                this.WarehousesSettings.Clear();
            }

            this.MinimumStock = 0;
            this.MaximumStock = 0;
            this.FixedStock = 0;
            
            this.IgnoreFixedStock = false;
            this.IgnoreMaximumStock = true;
            this.IgnoreMinimumStock = true;

            // The default warehouse list is rebuilt from the local, SelroTro and
            // alternative-provider warehouses, so cleaning calls StocksBaseLinkerService.
            var stockBlService = new StocksBaseLinkerService();

            // The three sources are concatenated in this order, with local warehouses first, and
            // duplicates across sources are not removed.
            var allAvaibleWarehouses = stockBlService.GetLocalWarehouses()
                .Concat(stockBlService.GetMotoProfilWarehouses())
                .Concat(stockBlService.GetAlternativeProvidersWarehouses());


            this.WarehousesSettings = allAvaibleWarehouses.ToList();
        }
        /// <summary>
        /// Marks the shared state as loaded whatever the instance's own ConfigLoaded says. The
        /// Ignore flags are copied after the stock values, so for example MinimumStock 5 with
        /// IgnoreMinimumStock true ends as 0. A null WarehousesSettings makes the List constructor
        /// throw ArgumentNullException.
        /// </summary>
        public void FromInstance(WarehouseConfigInstance instanceConfig)
        {
            this.MinimumStock = instanceConfig.MinimumStock;
            this.MaximumStock = instanceConfig.MaximumStock;
            this.FixedStock = instanceConfig.FixedStock;
            this.IgnoreMinimumStock = instanceConfig.IgnoreMinimumStock;
            this.IgnoreMaximumStock = instanceConfig.IgnoreMaximumStock;
            this.IgnoreFixedStock = instanceConfig.IgnoreFixedStock;
            this.WarehousesSettings = new List<Warehouse>(instanceConfig.WarehousesSettings);
            this.ConfigLoaded = true;
        }
    }
}
