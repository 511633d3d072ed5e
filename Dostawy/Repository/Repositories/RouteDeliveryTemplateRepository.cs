/*
 * Stores and reads delivery templates as a named header row in s_szablon_trasa_dostawa plus link
 * rows in szablon_trasa_dostawa, each pairing the template id with one route id and one delivery
 * id. Writes and deletes open a transaction per call and commit at the end, and the route and
 * delivery deletes also drop the header once no link rows remain. Reading joins the link rows to
 * the route, delivery and header tables and rebuilds the nested template, route, delivery shape
 * from the flat rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Dostawy.Repository.Dbos;

namespace GALBEVIA.Dostawy.Repository.Repositories;

public class RouteDeliveryTemplateRepository : SVDBManager
{
	/// <summary>
	/// The caller's objects are changed, because each new header id is written back into
	/// template.TemplateId. A template that already has an id gets only link rows, and one with no
	/// deliveries inserts nothing and keeps a null id. Example: a new template with two routes of
	/// three deliveries each gives one header insert and six link inserts.
	/// </summary>
	public void AddRouteWithDeliveriesTemplate(RouteWithDeliveriesTemplateDBO[] templates)
	{
		string insertTemplateSql = @"
			        insert into s_szablon_trasa_dostawa(szablon_nazwa) 
			        values(:templateName) returning szablon_id";

		string insertRouteDeliverySql = @"
			        insert into szablon_trasa_dostawa(szablon_id, trasa_id, dostawa_id) 
			        values(:templateId, :routeId, :deliveryId)";

		using (var conn = new SVDBManager().GetConnectionPostG())
		using (var transaction = conn.BeginTransaction())
		{
			foreach (var template in templates)
			{
				foreach (var routeWithDeliveries in template.RouteWithDeliveries)
				{
					foreach (var delivery in routeWithDeliveries.Deliveries)
					{
						// ??= runs the header insert only while TemplateId is null, so later
						// deliveries of the same template reuse the returned id.
						template.TemplateId ??= conn.ExecuteScalar<int>(insertTemplateSql, new { templateName = template.TemplateName });

						conn.Execute(insertRouteDeliverySql, new
						{
							templateId = template.TemplateId,
							routeId = routeWithDeliveries.Route.Id,
							deliveryId = delivery.Id
						});
					}
				}
			}
			transaction.Commit();
		}
	}

	/// <summary>
	/// Each template's link rows are deleted before its header row, so no link row is left
	/// referring to a removed template, and one commit covers every id in the array.
	/// </summary>
	public void DeleteRouteWithDeliveriesTemplate(int[] templateIds)
	{
		string deleteTemplateRoutesDeliveriessql = @"
                    DELETE FROM szablon_trasa_dostawa 
                    WHERE szablon_id = :templateId";

		using (var conn = new SVDBManager().GetConnectionPostG())
		using (var transaction = conn.BeginTransaction())
		{
			foreach (int templateId in templateIds)
			{
				conn.Execute(deleteTemplateRoutesDeliveriessql, new { templateId = templateId });
				DeleteTemplateFromDictionaryTable(conn, templateId);
			}
			transaction.Commit();
		}
	}

	private void DeleteTemplateFromDictionaryTable(IDbConnection connection, int templateId)
	{
		string deleteTemplateIdssql = @"
                    DELETE FROM s_szablon_trasa_dostawa 
                    WHERE szablon_id = :templateId";
		connection.Execute(deleteTemplateIdssql, new { templateId = templateId });
	}

	private bool DoesTemplateHasAnyRecords(IDbConnection connection, int templateId)
	{
		string query = @"
                    select count(1) 
                    from szablon_trasa_dostawa 
                    where szablon_id = :templateId";

		// The count is read as a bool, so a count of zero gives false and any other count gives
		// true.
		return connection.ExecuteScalar<bool>(query, new { templateId = templateId });
	}

	/// <summary>
	/// Removes all deliveries of one route from a template, and removes the template's header as
	/// well if that leaves no link rows.
	/// </summary>
	public void DeleteRouteFromTemplate(int routeId, int templateId)
	{
		string query = @"
                    DELETE FROM szablon_trasa_dostawa 
                    WHERE szablon_id = :templateId and trasa_id = :routeId";

		using (var conn = new SVDBManager().GetConnectionPostG())
		using (var transaction = conn.BeginTransaction())
		{
			conn.Execute(query, new { templateId = templateId, routeId = routeId });

			if (!DoesTemplateHasAnyRecords(conn, templateId))
			{
				DeleteTemplateFromDictionaryTable(conn, templateId);
			}
			transaction.Commit();
		}
	}

	/// <summary>
	/// Narrower form of DeleteRouteFromTemplate that removes one route and delivery pair, so
	/// deleting the last pair also removes the header.
	/// </summary>
	public void DeleteDeliveryFromTemplate(int deliveryId, int routeId, int templateId)
	{
		string query = @"
                    DELETE FROM szablon_trasa_dostawa 
                    WHERE szablon_id = :templateId and trasa_id = :routeId and dostawa_id = :deliveryId";

		using (var conn = new SVDBManager().GetConnectionPostG())
		using (var transaction = conn.BeginTransaction())
		{
			conn.Execute(query, new { templateId = templateId, routeId = routeId, deliveryId = deliveryId });

			if (!DoesTemplateHasAnyRecords(conn, templateId))
			{
				DeleteTemplateFromDictionaryTable(conn, templateId);
			}
			transaction.Commit();
		}
	}


	public RouteWithDeliveriesTemplateDBO[] GetAllRouteWithDeliveriesTemplates()
	{
		string sql = @"SELECT  s_t_d.szablon_id as TemplateId, 
                                s_s_t_d.szablon_nazwa as TemplateName, 
                                s_t.tr_id as RouteId, 
                                s_t.symbol as RouteSymbol, 
                                s_t.nazwa as RouteName, 
                                s_t.opis as RouteDescription,
                                s_d.dost_id as DeliveryId, 
                                s_d.nazwa as DeliveryName, 
                                s_d.godzina as DeliveryHour, 
                                s_d.opis as DeliveryDescription 
                        FROM szablon_trasa_dostawa s_t_d 
                        JOIN s_trasa s_t ON s_t_d.trasa_id = s_t.tr_id 
                        JOIN s_dostawa s_d ON s_t_d.dostawa_id = s_d.dost_id
                        JOIN s_szablon_trasa_dostawa s_s_t_d ON s_t_d.szablon_id = s_s_t_d.szablon_id";

		var result = new List<RouteWithDeliveriesTemplateDBO>();
		using (var conn = GetConnectionPostG())
		{
			// Inner joins drop link rows whose route, delivery or header is missing, so a template
			// appears only if at least one of its rows survives.
			var configurations = conn.Query<RouteWithDeliveriesTemplateTmpDBO>(sql)
				.GroupBy(x => x.TemplateId)
				.ToDictionary(x => x.Key, x => x.ToList());

			foreach (var configurationGroup in configurations)
			{
				// Template and route fields repeat on every row of a group, so the first row
				// supplies them. Example: rows (T1,R1,D1), (T1,R1,D2) and (T1,R2,D1) become T1
				// with R1 holding D1 and D2, and R2 holding D1.
				var firstRow = configurationGroup.Value.First();

				var configuration = new RouteWithDeliveriesTemplateDBO
				{
					TemplateId = configurationGroup.Key,
					TemplateName = firstRow.TemplateName,
				};

				List<RouteWithDeliveriesDBO> listRoutes = [];
				foreach (var routeGroup in configurationGroup.Value.GroupBy(x => x.RouteId).ToDictionary(x => x.Key, x => x.ToList()))
				{
					var firstRouteRow = routeGroup.Value.First();
					var route = new RouteDBO()
					{
						Id = routeGroup.Key,
						Description = firstRouteRow.RouteDescription,
						Name = firstRouteRow.RouteName,
						Symbol = firstRouteRow.RouteSymbol
					};

					List<DeliveryDBO> listDeliveries = [];
					foreach (var delivery in routeGroup.Value)
					{
						var deliveryModel = new DeliveryDBO()
						{
							Id = delivery.DeliveryId,
							Description = delivery.DeliveryDescription,
							Hour = delivery.DeliveryHour,
							Name = delivery.DeliveryName
						};

						listDeliveries.Add(deliveryModel);
					}

					var routeWithDeliveries = new RouteWithDeliveriesDBO()
					{
						Route = route,
						Deliveries = listDeliveries
					};

					listRoutes.Add(routeWithDeliveries);
				}

				configuration.RouteWithDeliveries = listRoutes;
				result.Add(configuration);
			}
		}

		return result.ToArray();
	}
}
