/*
 * Holds process-wide settings for external services, all filled by the static constructor the
 * first time any member is used. The constructor builds its own mapper from
 * ExternalServicesMapperProfile. It loads the business partner from the database and maps it. It
 * then resolves the external services address. If the repository or the mapping throws, the
 * exception leaves the static constructor, so this and every later use of the class fails with
 * TypeInitializationException.
 */
using AutoMapper;
using GALBEVIA.Integrations.BaseLinker.DB.Cmd;
using GALBEVIA.Integrations.BaseLinker.Domain.Models;
using System;
using SelroTro.Ogolne;
using SelroTro.ObiektyDanych;

namespace GALBEVIA.Integrations.BaseLinker.Domain.Service
{
    public static class ExternalServicesConfig
    {
        #region properties
        public static BusinessPartner BusinesPartner { get; private set; }
        /// <summary>
        /// The setter is public, so a caller can replace the address the static constructor sets.
        /// </summary>
        public static string ExternalServicesUrl { get; set; }
        private static readonly IMapper _mapper;
        #endregion

        #region static constructor
        static ExternalServicesConfig()
        {
            _mapper = new MapperConfiguration(cfg => cfg.AddProfile<ExternalServicesMapperProfile>()).CreateMapper();

            var repository = new ExternalServicesDBCommands();
            try
            {
                if (BusinesPartner == null)
                {
                    BusinesPartner = _mapper.Map<BusinessPartner>(repository.GetBusinessPartner());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Reuses an address already cached in CLOgolne. Otherwise it reads the global
            // "external_services_address" setting and stores it there, so later readers share the
            // same value.
            if (string.IsNullOrEmpty(CLOgolne.ExternalServicesAddress))
            {
                CLOgolne.ExternalServicesAddress = CLConfig.OdczytajWartoscGlobal("external_services_address");
            }
            ExternalServicesUrl = CLOgolne.ExternalServicesAddress;
        }
        #endregion

        #region private

        private static BusinessPartner GetBussinesPartnerDEBUG()
        {
            throw new InvalidOperationException("Uzupełnij BussinessParter swoimi motonet, fiksem. no i oczywiście zakomentuj sobie ten wyjątek");
        }
        #endregion
    }
}
