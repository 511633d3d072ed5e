/*
 * Static holder for one order status list shared by every caller. It stays null until assigned.
 */
using System.Collections.Generic;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;

namespace GALBEVIA.Integrations.BaseLinker.Common.Statics
{
    public static class OrderStatusList
    {
        public static List<OrderStatus> OrderStatuses
        {
            get { return _orderStatuses; }
            set { _orderStatuses = value; }
        }

        private static List<OrderStatus> _orderStatuses;
    }
}
