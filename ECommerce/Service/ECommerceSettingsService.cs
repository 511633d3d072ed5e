/*
 * Exposes the module's settings as typed properties. Each property reads or writes through
 * GetSetting and SetSetting, using a fixed key string equal to its own name. Every read, write,
 * save and discount-profile lookup creates a new ZWIntegrations and delegates to it. The class
 * keeps no state of its own and needs no particular call order.
 */
using System.Collections.Generic;
using SelroTro.Zwrotnica;

namespace GALBEVIA.ECommerce.Service
{
	public class ECommerceSettingsService
	{
		/// <summary>
		/// Storage keys: each string matches the name of the property that uses it, so renaming a
		/// property alone does not move where its value is stored.
		/// </summary>
		private const string _baseLinkerConfigJson = "BaseLinkerConfigJson";
		private const string _discountProfileName = "DiscountProfileName";
		private const string _generalWarehouseConfigJson = "GeneralWarehouseConfigJson";
		private const string _login = "Login";
		private const string _password = "Password";
		private const string _showMigrator = "ShowMigrator";
		public ECommerceSettingsService()
		{
		}

		public string BaseLinkerConfigJson { 
			// Casts the stored object: a stored null yields null, and a non-string value throws
			// InvalidCastException.
			get => (string)GetSetting(_baseLinkerConfigJson); 
			set => SetSetting(_baseLinkerConfigJson, value); 
		}

		public string DiscountProfileName
		{
			get=> (string)GetSetting(_discountProfileName);
			set => SetSetting(_discountProfileName, value);
		}
		
		public string GeneralWarehouseConfigJson
		{
			get=>(string)GetSetting(_generalWarehouseConfigJson);
			set => SetSetting(_generalWarehouseConfigJson, value);
		}

		public string Login
		{
			get => (string)GetSetting(_login);
			set => SetSetting(_login, value);
		}

		public string Password
		{
			get => (string)GetSetting(_password);
			set => SetSetting(_password, value);
		}

		public bool ShowMigrator
		{
			// Unboxes to bool, so a null stored value throws NullReferenceException rather than
			// returning false.
			get => (bool)GetSetting(_showMigrator);
			set => SetSetting(_showMigrator, value);
		}

		/// <summary>
		/// Returns the dictionary from ZWIntegrations as is, with no filtering or caching.
		/// </summary>
		public Dictionary<int, string> GetDiscountProfileNames ()
        {
			return new ZWIntegrations().GetDiscountProfileNames();
        }

		///<summary>Сохраняет значения настроек модуля</summary>
		///<param name="newSettings">Список параметров, необходимых для сохранения (ключ, значение)</param>
		public void SaveSettings(Dictionary<string,object> newSettings)
        {
			// Sends every entry in one call, unlike SetSetting, which writes one key at a time.
			new ZWIntegrations().SaveSettings(newSettings);
        }
		///<summary>Получение значения настройки модуля GALBEVIA.ECommerce</summary>
		///<param name="nameOfEcommerceSettingsPublicProperty">Название переменной</param>
		///<returns>Значение переменной</returns>
		public object GetSetting(string nameOfEcommerceSettingsPublicProperty)
        {
			return new ZWIntegrations().GetSetting(nameOfEcommerceSettingsPublicProperty);
        }

		///<summary>Записывает значение настройки модуля</summary>
		///<param name="nameOfEcommerceSettingsPublicProperty">Название переменной</param>
		///<param name="value">Значение переменной</param>
		public void SetSetting(string nameOfEcommerceSettingsPublicProperty, object value)
        {
			new ZWIntegrations().SetSetting(nameOfEcommerceSettingsPublicProperty, value);
		}

		

	}
}
