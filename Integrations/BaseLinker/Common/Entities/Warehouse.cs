/*
 * Describes one stock location and turns its real stock into the quantity reported to BaseLinker.
 * ApplyWarehouseRules copies ActualStockQuantity into BaseLinkerStockQuantity, clamps it to the
 * minimum and maximum unless each limit is ignored, and zeroes it when Calculate is off. The copy
 * constructor produces an independent value copy, and the debugger display and ToString give
 * one-line summaries.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    [DebuggerDisplay(
        "ID{ID}, Calc:{Calculate}, Stock:{ActualStockQuantity}, BLStock:{BaseLinkerStockQuantity}, StoreName:{StoreName}, MIN[Ing:{IgnoreMinimumStock},{MinimumStock}], MAX[Ing:{IgnoreMaximumStock},{MaximumStock}]")]
    public class Warehouse
    {
        public bool Calculate { get; set; }
        public string ID { get; set; }
        public string StoreName { get; set; }
        public string StoreDescription { get; set; }
        public StoreType StoreType { get; set; }

        /// <summary>
        /// Kept out of JSON because it is derived from StoreType and has no setter.
        /// </summary>
        [JsonIgnore]
        public string StoreTypeStr
        {
            get { return StoreTypeToString(StoreType); }
        }

        public int ActualStockQuantity { get; set; }
        public int BaseLinkerStockQuantity { get; set; }
        public bool IgnoreMinimumStock { get; set; }
        public int MinimumStock { get; set; }
        public bool IgnoreMaximumStock { get; set; }
        public int MaximumStock { get; set; }

        public Warehouse()
        {
        }

        /// <summary>
        /// Copies each settable property of wh one by one; a null wh throws on the first read.
        /// </summary>
        public Warehouse(Warehouse wh)
        {
            Calculate = wh.Calculate;
            ID = wh.ID;
            StoreName = wh.StoreName;
            StoreDescription = wh.StoreDescription;
            StoreType = wh.StoreType;
            ActualStockQuantity = wh.ActualStockQuantity;
            BaseLinkerStockQuantity = wh.BaseLinkerStockQuantity;
            IgnoreMaximumStock = wh.IgnoreMaximumStock;
            IgnoreMinimumStock = wh.IgnoreMinimumStock;
            MaximumStock = wh.MaximumStock;
            MinimumStock = wh.MinimumStock;
        }

        /// <summary>
        /// Returns the Polish display label for a store type; Undefined, or any value not listed,
        /// yields an empty string.
        /// </summary>
        public static string StoreTypeToString(StoreType type)
        {
            switch (type)
            {
                case StoreType.Local:
                    return "Lokalny";
                case StoreType.MotoProfil:
                    return "Moto Profil";
                case StoreType.AlternativeProvider:
                    return "Dostawcy Alternatywni";
                default:
                    return String.Empty;
            }
        }

        public override string ToString()
        {
            return String.Format("ID{0}, Calc:{1}, AStock:{2}, BLStock:{3}, StName:{4}, MIN[Ing:{5},{6}], MAX[Ing:{7},{8}]",
                ID, Calculate, ActualStockQuantity, BaseLinkerStockQuantity, StoreName, IgnoreMinimumStock, MinimumStock, IgnoreMaximumStock, MaximumStock);
        }

        /// <summary>
        /// Overwrites and returns BaseLinkerStockQuantity. Example: actual 3, min 5, max 10 gives
        /// 5; actual 12 gives 10; with IgnoreMaximumStock set, 12 stays 12. The maximum check runs
        /// after the minimum check, so it wins when both apply (min 10, max 5, actual 7 gives 5),
        /// and Calculate off overrides both.
        /// </summary>
        public int ApplyWarehouseRules()
        {
            // Starting from the real stock means the actual quantity passes through unchanged when
            // no rule applies.
            this.BaseLinkerStockQuantity = this.ActualStockQuantity;
            //check minimum
            if (this.ActualStockQuantity < this.MinimumStock)
            {
                if (!this.IgnoreMinimumStock)
                {
                    this.BaseLinkerStockQuantity = this.MinimumStock;
                }
            }
            //chech maximum
            if (this.ActualStockQuantity > this.MaximumStock)
            {
                if (!this.IgnoreMaximumStock)
                {
                    this.BaseLinkerStockQuantity = this.MaximumStock;
                }
            }
            //check calculate
            if (!this.Calculate)
            {
                this.BaseLinkerStockQuantity = 0;
            }
            return this.BaseLinkerStockQuantity;
        }
    }
}
