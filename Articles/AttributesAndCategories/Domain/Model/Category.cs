using System;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Category;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Model
{
    /// <summary>
    /// Kategoria w artykułach
    /// </summary>
    public class Category : BusinessRuleKeeper
    {
        #region Properties
        /// <summary>
        /// Identyfikator Kategorii
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Backing field; only the constructor and ChangeName write it.
        /// </summary>
        private string _name;

        /// <summary>
        /// Nazwa kategorii
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        /// <summary>
        /// Numer identyfikacyjny z systemu z którego pochodzi grupa, wymagane dla osiągnięcia idempotentności.
        /// </summary>
        public int? ExternalId { get; private set; }

        /// <summary>
        /// Data utworzenia
        /// </summary>
        public DateTime CreateDate { get; }

        /// <summary>
        /// Data aktualizacji
        /// </summary>
        public DateTime? UpdateDate { get; private set; }

        /// <summary>
        /// Kategoria podlega edycji.
        /// </summary>
        public bool IsEditable => !ExternalId.HasValue;

        /// <summary>
        /// Kategoria usunięta
        /// </summary>
        public bool IsDeleted { get; private set; }
        #endregion

        /// <summary>
        /// Name is not checked here; ExternalId given makes the category read-only.
        /// </summary>
        public Category(ICategoryIdGenerator generator, string name, int? externalId = null)
        {
            Id = generator.GenerateId();
            Name = name;
            ExternalId = externalId;
            CreateDate = DateTime.Now;
        }

        /// <summary>
        /// For materialising stored rows without the id generator.
        /// </summary>
        private Category()
        {

        }

        #region State changing methods
        /// <summary>
        /// Zmiana nazwy
        /// </summary>
        /// <param name="name"></param>
        public void ChangeName(string name)
        {
            // Rules stop at the first broken one, so only one message is reported, unlike
            // Attribute.ChangeName.
            CheckRule(new CategoryCannotBeChangedIfIsNotEditable(IsEditable));
            CheckRule(new CategoryNameMustNotBeEmpty(name));
            CheckRule(new CategoryNameMustBeEqualOrLessThanFiftyCharsLong(name));

            Name = name;
            UpdateDate = DateTime.Now;
        }

        /// <summary>
        /// Read-only categories cannot be deleted; UpdateDate is left unchanged here.
        /// </summary>
        public void Delete()
        {
            CheckRule(new CategoryCannotBeChangedIfIsNotEditable(IsEditable));

            IsDeleted = true;
        }
        #endregion
    }
}
