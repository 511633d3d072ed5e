/*
 * Registers the external-services and bonuses profiles with AutoMapper's static Mapper once, when
 * Startup is first touched.
 */
using AutoMapper;

namespace GALBEVIA.Integrations.BaseLinker.Domain
{
    public static class Startup
    {
        static Startup()
        {
            Mapper.Initialize(cfg =>
            {
                cfg.AddProfile<ExternalServicesMapperProfile>();
                cfg.AddProfile<GALBEVIA.Bonuses.UI.Profiles.BonusesProfile>();
            });


        }
    }
}
