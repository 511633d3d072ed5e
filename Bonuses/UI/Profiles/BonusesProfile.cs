/*
 * Declares AutoMapper maps between each bonus entity and its UI model, with ReverseMap adding the
 * opposite direction, so the forms can convert both ways, as BonusInvoicesForm does when it
 * deletes settlements.
 */
using AutoMapper;
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.UI.Models;

namespace GALBEVIA.Bonuses.UI.Profiles
{
    public class BonusesProfile : Profile
    {
        public BonusesProfile()
        {
            CreateMap<Prefix, PrefixUI>().ReverseMap();
            CreateMap<DiscountGroup, DiscountGroupUI>().ReverseMap();
            CreateMap<BonusThresholdBase, BonusThresholdBaseUI>().ReverseMap();
            CreateMap<BonusInvoice, BonusInvoiceUI>().ReverseMap();
            CreateMap<BonusThreshold, BonusThresholdUI>().ReverseMap();
            CreateMap<ContractorWithBonusesThresholds, ContractorWithBonusesThresholdsUI>().ReverseMap();
        }
    }
}
