using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Entities.Shipments;
using GALBEVIA.Integrations.BaseLinker.Response;
using System.Collections.Generic;

namespace GALBEVIA.Integrations.BaseLinker.Responses.Couriers_Shipments
{
    #region CreatePackageManual

    /// <summary>
    /// PackageId is 0 and PackageNumber is null when the reply is an error.
    /// </summary>
    public class CreatePackageManualResponse : ResponseBase
    {
        /// <summary>
        /// In case of successful execution of the request, the package_id parameter will be returned.
        /// It contains the identifier of the created package.
        /// </summary>
        [JsonProperty(PropertyName = "package_id")]
        public int PackageId { get; set; }

        /// <summary>
        /// The package_number parameter contains the package number.
        ///         It is this parameter for the successfully created shipment that will determine the completion of the order.
        /// </summary>
        [JsonProperty(PropertyName = "package_number")]
        public string PackageNumber { get; set; }
    }

    #endregion

    #region CreatePackage

    /// <summary>
    /// Has the same fields as the manual package reply, plus courier_inner_number.
    /// </summary>
    public class CreatePackageResponse : ResponseBase
    {
        /// <summary>
        /// In case of successful execution of the request, the package_id parameter will be returned.
        /// It contains the identifier of the created package.
        /// </summary>
        [JsonProperty(PropertyName = "package_id")]
        public int PackageId { get; set; }

        /// <summary>
        /// The package_number parameter contains the package number. 
        /// It is this parameter for the successfully created shipment that will determine the completion of the order.
        /// </summary>
        [JsonProperty(PropertyName = "package_number")]
        public string PackageNumber { get; set; }

        /// <summary>
        /// The courier_inner_number parameter contains an internal courier number.
        /// </summary>
        [JsonProperty(PropertyName = "courier_inner_number")]
        public string CourierInnerNumber { get; set; }
    }

    #endregion

    #region DeleteCourierPackage

    /// <summary>
    /// Carries only status, so check SUCCESS before treating the package as deleted.
    /// </summary>
    public class DeleteCourierPackageResponse : ResponseBase
    {

    }
    #endregion

    #region GetCourierAccounts

    public class GetCourierAccountsResponse : ResponseBase
    {
        /// <summary>
        /// The JSON key "accounts" maps to the differently named CourierAccounts property.
        /// </summary>
        [JsonProperty(PropertyName = "accounts")]
        public CourierAccount[] CourierAccounts { get; set; }
    }

    #endregion

    #region GetCourierFields

    /// <summary>
    /// MultiPackages decides whether PackageFields apply to each package or to a single package.
    /// </summary>
    public class GetCourierFieldsResponse : ResponseBase
    {
        /// <summary>
        /// Flag, whether a given courier supports sending multiple packages in a shipment
        /// </summary>
        [JsonProperty(PropertyName = "multi_packages")]
        public bool MultiPackages { get; set; }

        /// <summary>
        /// Shipment Form: Common Fields
        /// </summary>
        [JsonProperty(PropertyName = "fields")]
        public CourierField[] Fields { get; set; }

        /// <summary>
        /// Shipment Form: Package Fields
        /// If the courier allows multiple packages per shipment, this fields apply to every package in a shipment. 
        /// Otherwise, this fields apply to the only, general package.
        /// </summary>
        [JsonProperty(PropertyName = "package_fields")]
        public PackageField[] PackageFields { get; set; }
    }

    #endregion

    #region GetCourierList

    public class GetCourierListResponse : ResponseBase
    {
        [JsonProperty(PropertyName = "couriers")]
        public Courier[] Couriers { get; set; }
    }

    #endregion

    #region GetCourierPackagesStatusHistory

    /// <summary>
    /// The JSON key "packages_history" maps to PackagesHistory, which is null when the key is
    /// absent.
    /// </summary>
    public class GetCourierPackagesStatusHistoryResponse : ResponseBase
    {
        [JsonProperty(PropertyName = "packages_history")]
        public PackageHistory[] PackagesHistory { get; set; }
    }

    #endregion

    #region GetCourierServices

    public class GetCourierServicesResponse : ResponseBase
    {
        /// <summary>
        /// Services arrive as a JSON object rather than an array, so they map to a string-to-string
        /// dictionary.
        /// </summary>
        [JsonProperty(PropertyName = "services")]
        public Dictionary<string,string> services { get; set; }
    }

    #endregion

    #region GetLabel

    /// <summary>
    /// Base64Label must be decoded with Convert.FromBase64String, and FileExtension gives the file
    /// type of the result.
    /// </summary>
    public class GetLabelResponse : ResponseBase
    {
        /// <summary>
        /// Label file extension.
        /// </summary>
        [JsonProperty(PropertyName = "extension")]
        public string FileExtension { get; set; }

        /// <summary>
        /// Base64 encoded label file content.
        /// </summary>
        [JsonProperty(PropertyName = "label")]
        public string Base64Label { get; set; }
    }

    #endregion

    #region GetOrderPackages

    /// <summary>
    /// Packages is null when the reply has no packages key.
    /// </summary>
    public class GetOrderPackagesResponse : ResponseBase
    {
        /// <summary>
        /// Packages
        /// </summary>
        [JsonProperty(PropertyName = "packages")]
        public Package[] Packages { get; set; }
    }
    #endregion

   
    
}
