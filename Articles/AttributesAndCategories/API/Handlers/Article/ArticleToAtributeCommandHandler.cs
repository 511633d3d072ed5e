/*
 * Sets or clears the attribute assigned to a single article. Handle loads the article's map, or
 * starts a fresh one when none is stored. It then checks any requested attribute against the
 * attribute repository, applies the change to the map and saves it. Both repositories are created
 * by the parameterless constructor.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers.Article
{
    public class ArticleToAtributeCommandHandler : ICommandHandler<ChangeAssignedAttributeAttributeMapCommand>
    {
        private IArticleMapRepository _mapRepository;
        private IAttributeRepository _attributeRepository;
        public ArticleToAtributeCommandHandler()
        {
            _mapRepository = new ArticleDomainRepository();
            _attributeRepository = new AttributeDomainRepository();
        }

        public void Handle(ChangeAssignedAttributeAttributeMapCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            // A missing map is not an error: a new map for the article id is created, so the first
            // assignment and later changes both go through the same Save.
            var map = _mapRepository.Get(command.ArticleId) ?? new ArticleToAttributeMap(command.ArticleId);
            // This stays null when the command carries no attribute id, and that null is what
            // ChangeAttributeAssignation receives.
            int? newAssignedAttributeId = null;

            if (command.AttributeId.HasValue)
            {
                var selectedAttribute = _attributeRepository.Get(command.AttributeId.Value);
                if (selectedAttribute == null)
                {
                    throw new ArgumentException("Atrybut musi istnieć");
                }
                newAssignedAttributeId = selectedAttribute.Id;
            }
            map.ChangeAttributeAssignation(newAssignedAttributeId);

            _mapRepository.Save(map);
        }
    }
}
