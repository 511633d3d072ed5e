// Stand-in for the ERP's online purchase from a supplier or the parent branch (SelroTro.UslugiZewnetrzne,
// SelroTro.MotoDB.Online, SelroTro.MotoDB.MessagesLog, SelroTro.ProfiBiznesWS): the supplier's online
// service cannot be had, so the purchase request is recorded in the zamowienie_online table. The
// other pieces are only built by the caller and carry nothing.
using System.Collections.Generic;
using AutoMapper;
using Dapper;
using GALBEVIA.Integrations.BaseLinker.Enties;
using SelroTro.MotoDB.MessagesLog;
using SelroTro.ProfiBiznesWS;

namespace SelroTro.ProfiBiznesWS
{
    public interface IInternetProtocolProvider { }

    public class IPv4Provider : IInternetProtocolProvider { }
}

namespace SelroTro.MotoDB.MessagesLog
{
    public interface IWebServiceLogger { }

    public class WebServiceLogger : IWebServiceLogger
    {
        public WebServiceLogger(IInternetProtocolProvider protocolProvider) { }
    }
}

namespace SelroTro.UslugiZewnetrzne.NadrzednoscFilii.Services
{
    public interface IExternalPurchaseSelroTroService { }
}

namespace SelroTro.UslugiZewnetrzne.NadrzednoscFilii.Services.Source
{
    public interface IBranchRepository { }

    public class BranchRepository : IBranchRepository { }
}

namespace SelroTro.UslugiZewnetrzne.Profiles
{
    public class UslugiZewnetrzneMapperProfile : Profile { }
}

namespace SelroTro.UslugiZewnetrzne
{
    public class ExternalPurchaseSelroTroService : NadrzednoscFilii.Services.IExternalPurchaseSelroTroService
    {
        public ExternalPurchaseSelroTroService(IMapper mapper) { }
    }
}

namespace SelroTro.UslugiZewnetrzne.NadrzednoscFilii
{
    public class PurchaseProductsOnlineCommandHandler
    {
        public PurchaseProductsOnlineCommandHandler(IWebServiceLogger logger, Services.IExternalPurchaseSelroTroService service, IInternetProtocolProvider protocolProvider) { }
    }
}

namespace SelroTro.MotoDB.Online
{
    public class PurchaseProductOnlineFacade
    {
        /// <summary>Records the purchase: the supplier's numbers, the lines ("code|quantity|kind") and who ordered.</summary>
        public void PurchaseproductOnline(IMapper mapper, IWebServiceLogger logger, string nrFiks, string nrMotonet, List<string> products,
            string ipAddress, OutsideOrderData orderData, int loginId)
        {
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute(@"insert into mbiz.zamowienie_online (nr_fiks, nr_motonet, kontr_id, filia_id, uzyt_id, adres_ip, pozycje)
                               values (:nrFiks, :nrMotonet, :kontrId, :filiaId, :loginId, :ipAddress, :lines)",
                    new { nrFiks, nrMotonet, kontrId = orderData.KontrId, filiaId = orderData.FiliaId, loginId, ipAddress, lines = string.Join("\n", products) });
        }
    }
}
