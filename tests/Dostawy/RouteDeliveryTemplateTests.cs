/*
 * Saves a route-and-delivery template through RouteDeliveryTemplateRepository, reads it back, and
 * removes its links one at a time. The template is saved with only route and delivery ids. Names,
 * symbols and hours come back from the s_trasa and s_dostawa rows seeded first. Removing the last
 * route-delivery link also removes the template itself.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using GALBEVIA.Dostawy.Repository.Dbos;
using GALBEVIA.Dostawy.Repository.Repositories;
using SelroTro.MotoDB;
using Xunit;

namespace GALBEVIA.Tests.Dostawy
{
    public class RouteDeliveryTemplateTests
    {
        /// <summary>
        /// Builds a route holding only its id and the ids of its deliveries; the other fields are
        /// filled when the template is read back.
        /// </summary>
        static RouteWithDeliveriesDBO Route(int id, params int[] deliveries) =>
            new RouteWithDeliveriesDBO { Route = new RouteDBO { Id = id }, Deliveries = deliveries.Select(d => new DeliveryDBO { Id = d }).ToList() };

        [Fact]
        public void TemplateIsSavedNestedAndGoesWithItsLastLink()
        {
            using (var connection = SVDBManager.OpenConnection())
                connection.Execute(@"delete from szablon_trasa_dostawa where trasa_id between 3901 and 3909;
                    delete from s_szablon_trasa_dostawa where szablon_nazwa = 'test 3901';
                    delete from s_trasa where tr_id between 3901 and 3909; delete from s_dostawa where dost_id between 3901 and 3909;
                    insert into s_trasa (tr_id, symbol, nazwa) values (3901, 'T1', 'Północ'), (3902, 'T2', 'Południe');
                    insert into s_dostawa (dost_id, nazwa, godzina) values (3901, 'Rano', '08:00'), (3902, 'Wieczór', '18:00');");
            var repository = new RouteDeliveryTemplateRepository();
            var template = new RouteWithDeliveriesTemplateDBO { TemplateName = "test 3901", RouteWithDeliveries = new List<RouteWithDeliveriesDBO> { Route(3901, 3901, 3902), Route(3902, 3902) } };

            // Saving sets TemplateId on the passed object, which the lookups below use.
            repository.AddRouteWithDeliveriesTemplate(new[] { template });

            var saved = repository.GetAllRouteWithDeliveriesTemplates().Single(x => x.TemplateId == template.TemplateId);
            Assert.Equal("test 3901", saved.TemplateName);
            var north = saved.RouteWithDeliveries.Single(x => x.Route.Id == 3901);
            Assert.Equal(("T1", "Północ"), (north.Route.Symbol, north.Route.Name));
            // Hours are sorted before comparing, so the order in which deliveries come back does
            // not matter.
            Assert.Equal(new[] { "08:00", "18:00" }, north.Deliveries.Select(x => x.Hour).OrderBy(x => x));
            Assert.Single(saved.RouteWithDeliveries.Single(x => x.Route.Id == 3902).Deliveries);

            int id = template.TemplateId.Value;
            // Route 3902 still links delivery 3902, so the template survives removing route 3901.
            repository.DeleteRouteFromTemplate(3901, id);
            Assert.Contains(repository.GetAllRouteWithDeliveriesTemplates(), x => x.TemplateId == id);
            // That was the template's last link: the template leaves the listing and its
            // s_szablon_trasa_dostawa row is deleted.
            repository.DeleteDeliveryFromTemplate(3902, 3902, id);
            Assert.DoesNotContain(repository.GetAllRouteWithDeliveriesTemplates(), x => x.TemplateId == id);
            using (var connection = SVDBManager.OpenConnection())
                Assert.Equal(0, connection.ExecuteScalar<int>("select count(*) from s_szablon_trasa_dostawa where szablon_id = :id", new { id }));
        }
    }
}
