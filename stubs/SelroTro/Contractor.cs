// Stand-in for the ERP's contractor model (SelroTro.MotoCls.Models.Contractor.Contractor and
// SelroTro.MotoCls.Models.Entities.AddressBase): the fields the order integration fills and reads.
using SelroTro.MotoCls.Models.Entities;

namespace SelroTro.MotoCls.Models.Contractor
{
    public class Contractor
    {
        public int Id { get; set; }
        public string ShortName { get; set; }
        public string NIP { get; set; }
        public AddressBase CommonAddress { get; set; }
        public AddressBase DeliveryAddress { get; set; }
        public AddressBase InvoiceAddress { get; set; }
        public string Email { get; set; }
        public string MainPhoneNumber { get; set; }
        /// <summary>The kind of sale document the contractor gets by default.</summary>
        public string Document { get; set; }
    }
}

namespace SelroTro.MotoCls.Models.Entities
{
    public class AddressBase
    {
        public string Name { get; set; }
        public string StreetName { get; set; }
        public string BuildingNumber { get; set; }
        public string FlatNumber { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string CountryCode { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
    }
}
