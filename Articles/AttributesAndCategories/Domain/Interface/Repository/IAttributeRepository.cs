/*
 * Write-side contract for Attribute entities: fetch one by id, add one or many, and save changes.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository
{
    /// <summary>
    /// Interface do pracy w ramach repozytorium
    /// </summary>
    public interface IAttributeRepository : IRepository
    {
        Attribute Get(int id);
        int Add(Attribute newAttrib);
        int Add(params Attribute[] newAttributes);
        void Save(Attribute attrib);
    }
}
