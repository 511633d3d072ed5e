/*
 * Domain entity for an attribute that belongs to a category. New instances take their Id from an
 * IAttributeIdGenerator. Each change first runs its rules through BusinessRuleKeeper, which throws
 * before any property is touched if a rule fails, and then stamps UpdateDate with local time.
 * Because IsEditable is derived from ExternalId, an attribute that has an ExternalId rejects every
 * change, including Delete. Deleting only sets a flag.
 */
using System;
using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Attribute;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Model
{
    /// <summary>
    /// Atrybut w artykułach
    /// </summary>
    public class Attribute : BusinessRuleKeeper
    {
        #region Properties
        /// <summary>
        /// Identyfikator atrybutu
        /// </summary>
        public int Id { get; }

        private string _name;

        /// <summary>
        /// Szczegóły atrybutu (nazwa) np.: Tylny, przedni, maksymalny, itd.
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public int CategoryId { get; private set; }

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
        /// Atrybut podlega edycji.
        /// </summary>
        public bool IsEditable => !ExternalId.HasValue;

        /// <summary>
        /// Set only by Delete; nothing in this class resets it.
        /// </summary>
        public bool IsDeleted { get; private set; }
        #endregion

        /// <summary>
        /// No rules run here, so the name and category id are stored exactly as given, unlike in
        /// ChangeName and ChangeCategory. CreateDate uses local time.
        /// </summary>
        public Attribute(IAttributeIdGenerator generator, string name, int categoryId, int? externalId = null)
        {
            Id = generator.GenerateId();
            Name = name;
            ExternalId = externalId;
            CategoryId = categoryId;
            CreateDate = DateTime.Now;
        }

        /// <summary>
        /// Leaves Id at 0, Name null and CreateDate at DateTime.MinValue.
        /// </summary>
        private Attribute()
        {

        }

        #region State changing methods
        /// <summary>
        /// Zmiana nazwy
        /// </summary>
        /// <param name="name"></param>
        public void ChangeName(string name)
        {
            // All three rules are evaluated together. A non-editable attribute given a
            // 60-character name therefore reports both messages in one exception, separated by a
            // newline.
            CheckRules(new List<IBusinessRule>
            {
                new AttributeCannotBeChangedIfIsNotEditable(IsEditable),
                new AttributeNameMustNotBeEmpty(name),
                new AttributeNameMustBeEqualOrLessThanFiftyCharsLong(name),
            });
            
            Name = name;
            UpdateDate = DateTime.Now;
        }

        public void ChangeCategory(int categoryId)
        {
            // For example, categoryId 0 on an attribute with an ExternalId yields two messages at
            // once. A positive id passes even if no such category exists.
            CheckRules(new List<IBusinessRule>
            {
                new AttributeCategoryIdMustHaveCorrectValue(categoryId),
                new AttributeCannotBeChangedIfIsNotEditable(IsEditable)
            });
            
            CategoryId = categoryId;
            UpdateDate = DateTime.Now;
        }

        public void Delete()
        {
            // A single rule uses CheckRule, so a failure here throws
            // BusinessRuleValidationException, not the set exception.
            CheckRule(new AttributeCannotBeChangedIfIsNotEditable(IsEditable));

            IsDeleted = true;
            UpdateDate = DateTime.Now;
        }
        #endregion
    }
}
