// Stand-in for the ERP's integration gateway (SelroTro.Zwrotnica.ZWIntegrations): forwards the
// e-commerce settings calls to GALBEVIA.ECommerce.Settings.ECommerceSettings. Other areas add their
// members in their own files (ZWIntegrations.<Area>.cs).
using System.Collections.Generic;
using GALBEVIA.ECommerce.Settings;
using Newtonsoft.Json;

namespace SelroTro.Zwrotnica
{
    public partial class ZWIntegrations
    {
        public object GetSetting(string name) => new ECommerceSettings().GetSetting(name);

        /// <summary>
        /// Sets the value through the settings' property (which refuses a name that is no setting and a value
        /// of another type), then stores it, so that the next read (through a new instance) sees it.
        /// </summary>
        public void SetSetting(string name, object value)
        {
            var settings = new ECommerceSettings();
            settings.SetSetting(name, value);
            settings.SaveSettings(new Dictionary<string, object> { [name] = value });
        }

        public void SaveSettings(Dictionary<string, object> newSettings) => new ECommerceSettings().SaveSettings(newSettings);

        public Dictionary<int, string> GetDiscountProfileNames() =>
            JsonConvert.DeserializeObject<Dictionary<int, string>>(new ECommerceSettings().GetDiscountProfileNames());
    }
}
