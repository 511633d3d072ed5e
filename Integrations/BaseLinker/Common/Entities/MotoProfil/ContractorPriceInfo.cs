/*
 * Carries a contractor's pricing parameters. The constructor sets all four values, and the private
 * setters stop any other class from changing them afterwards. The negative-discount setting is
 * kept as a single char, not a bool.
 */
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities.MotoProfil
{
    public class ContractorPriceInfo
    {
        public int ContractorId { get; private set; }
        public int FiliaId { get; private set; }
        public Char CalculateNegativeDiscount { get; private set; }
        public int CurrencyNumber { get; private set; }

        public ContractorPriceInfo(int contractorId, int filiaId, char calculateNegativeDiscount, int currencyNumber)
        {
            ContractorId = contractorId;
            FiliaId = filiaId;
            CalculateNegativeDiscount = calculateNegativeDiscount;
            CurrencyNumber = currencyNumber;
        }
    }
}
