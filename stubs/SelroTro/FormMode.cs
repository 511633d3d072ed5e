// Stand-in for the ERP's form mode (SelroTro.Common.FormMode).
namespace SelroTro.Common
{
    public enum FormMode
    {
        None,
        Add,
        Edit
    }
}
