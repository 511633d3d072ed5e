/*
 * Handles the write commands for attributes: create, rename, delete and category change. Create
 * checks the name with the uniqueness validator and builds the model with the id generator. It
 * returns the new id once the repository reports one added record. The other three share one path:
 * load by id, throw when absent, change the domain model, then Save. The parameterless constructor
 * creates the repository, generator and validator, while the second constructor replaces only the
 * repository.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure.Service;
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers
{
    public class ArticleAttributeCommandHandler : ICommandHandler<CreateAttributeCommand, int>, ICommandHandler<RenameAttributeCommand>, ICommandHandler<DeleteAttributeCommand>, ICommandHandler<ChangeCategoryIdAttributeCommand>
    {
        private IAttributeRepository _repository;
        private IAttributeIdGenerator _idGenerator;
        private IAttributeUniqueNameCheck _nameValidator;

        public ArticleAttributeCommandHandler()
        {
            _repository = new AttributeDomainRepository();
            _idGenerator = new AttributeIdGenerator();
            _nameValidator = new AttributeUniqueNameValidator();
        }

        /// <summary>
        /// This constructor takes the given repository; the id generator and name validator are
        /// the default ones.
        /// </summary>
        public ArticleAttributeCommandHandler(IAttributeRepository repository)
        {
            _repository = repository;
            _idGenerator = new AttributeIdGenerator();
            _nameValidator = new AttributeUniqueNameValidator();
        }

        public int Handle(CreateAttributeCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            // The check receives both the name and the category id, so whether a name clashes is
            // decided by the validator for that pair.
            if (_nameValidator.AttributeNameExists(command.Name, command.CategoryId))
            {
                throw new InvalidOperationException("Nazwa Atrybutu istnieje");
            }

            // The id is assigned through the generator handed to the model, which is why model.Id
            // can be returned after Add.
            var model = new Domain.Model.Attribute(_idGenerator, command.Name, command.CategoryId);

            // Any result other than exactly 1, whether 0 or more than 1, counts as a failed
            // create, and no id is returned.
            if (_repository.Add(model) != 1)
            {
                throw new Exception("Wystąpił błąd podczas tworzenia atrybutu.");
            }
            return model.Id;
        }
        public void Handle(RenameAttributeCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            var model = _repository.Get(command.Id);
            if (model == null)
            {
                throw new Exception("Atrybut nie istnieje ");
            }

            // Rename does not call the name validator; only Create runs it.
            model.ChangeName(command.Name);
            _repository.Save(model);
        }

        public void Handle(DeleteAttributeCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            var model = _repository.Get(command.Id);
            if (model == null)
            {
                throw new Exception("Atrybut nie istnieje ");
            }

            // Deletion is a state change on the loaded model that Save then persists, following
            // the same load, change, save order as rename.
            model.Delete();
            _repository.Save(model);
        }

        public void Handle(ChangeCategoryIdAttributeCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            var model = _repository.Get(command.Id);
            if (model == null)
            {
                throw new Exception("Atrybut nie istnieje");
            }

            // The new category id is passed to the model as given; this handler does no category
            // lookup.
            model.ChangeCategory(command.CategoryId);

            _repository.Save(model);
        }
    }
}
