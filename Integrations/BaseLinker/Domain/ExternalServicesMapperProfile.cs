using AutoMapper;
using GALBEVIA.Integrations.BaseLinker.Domain.Models;
using GALBEVIA.Integrations.BaseLinker.DB.DBO;
namespace GALBEVIA.Integrations.BaseLinker.Domain
{
    /// <summary>
    /// klasa ustawia propertisy, i dane <para />
    /// jak ma być mapowany obiekt ju tam</summary>

    public class ExternalServicesMapperProfile : Profile
    {
        #region constructors

        /// <summary>
        /// Maps business partner database records to the domain model and back, so the same profile
        /// serves reads and writes.
        /// </summary>
        public ExternalServicesMapperProfile()
        {
            // ReverseMap also registers the BusinessPartner to BusinessPartnerDBO direction.
            CreateMap<BusinessPartnerDBO, BusinessPartner>().ReverseMap();
        }
        #endregion
    }
}
