/*
 * Runs job 26 against the delivery repositories. "list" and "deliveries" dump every route or
 * delivery row, and "templates" prints each template with its routes and their deliveries. "add",
 * "delete", "delete-route" and "delete-delivery" change templates through a single
 * RouteDeliveryTemplateRepository. An unknown or missing sub-verb prints the usage with exit code
 * 1.
 */
using System;
using System.Linq;
using GALBEVIA.Dostawy.Repository.Dbos;
using GALBEVIA.Dostawy.Repository.Repositories;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Job 26: delivery routes, deliveries and route templates.</summary>
        static int Routes(string[] args)
        {
            var templates = new RouteDeliveryTemplateRepository();
            switch (args.FirstOrDefault())
            {
                case "list":
                    Print(new RouteRepository().GetAllRoutes());
                    return 0;
                case "deliveries":
                    Print(new DeliveryRepository().GetAllDeliveries());
                    return 0;
                case "templates":
                    foreach (var template in templates.GetAllRouteWithDeliveriesTemplates())
                    {
                        Console.WriteLine($"template {template.TemplateId} {template.TemplateName}");
                        foreach (var route in template.RouteWithDeliveries)
                            Console.WriteLine($"  route {route.Route.Id} {route.Route.Symbol} {route.Route.Name}: "
                                + string.Join(", ", route.Deliveries.Select(d => $"{d.Id} {d.Name} {d.Hour}")));
                    }
                    return 0;
                case "add":
                    // add NAME ROUTE_ID:DELIVERY_ID,DELIVERY_ID ROUTE_ID:DELIVERY_ID ...
                    var added = new RouteWithDeliveriesTemplateDBO
                    {
                        TemplateName = args[1],
                        RouteWithDeliveries = args.Skip(2).Select(a => a.Split(':')).Select(a => new RouteWithDeliveriesDBO
                        {
                            Route = new RouteDBO { Id = int.Parse(a[0]) },
                            Deliveries = a[1].Split(',').Select(d => new DeliveryDBO { Id = int.Parse(d) }).ToList()
                        }).ToList()
                    };
                    // Example: "add North 3:10,11 5:12" builds template North with route 3 holding
                    // deliveries 10 and 11, and route 5 holding delivery 12. A route argument
                    // without a colon throws at a[1].
                    templates.AddRouteWithDeliveriesTemplate(new[] { added });
                    // TemplateId is read back from the same object after the add, so it shows
                    // whatever the repository left in it.
                    Console.WriteLine($"template {added.TemplateId} added");
                    return 0;
                case "delete":
                    // Every argument after "delete" is a template id. With none, an empty array is
                    // passed.
                    templates.DeleteRouteWithDeliveriesTemplate(args.Skip(1).Select(int.Parse).ToArray());
                    return 0;
                case "delete-route":
                    // The command line gives the template first, but the repository receives the
                    // route id first and the template id second.
                    templates.DeleteRouteFromTemplate(int.Parse(args[2]), int.Parse(args[1]));
                    return 0;
                case "delete-delivery":
                    // The order is reversed here as well: the repository gets the delivery id,
                    // then the route id, then the template id.
                    templates.DeleteDeliveryFromTemplate(int.Parse(args[3]), int.Parse(args[2]), int.Parse(args[1]));
                    return 0;
            }
            return PrintHelp(1);
        }
    }
}
