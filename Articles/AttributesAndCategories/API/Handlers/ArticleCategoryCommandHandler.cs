/*
 * Creates, renames and deletes article categories, with one Handle overload for each command type.
 * Each overload first rejects a null command. Create and rename check the unique-name validator
 * before they touch the repository. Rename and delete load the category by id, call a domain
 * method on it and save it back. Both constructors build the id generator and name validator
 * themselves; only the repository can be supplied from outside.
 */
using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers
{
    /// <summary>
    /// Implementacja handlera komend kategorii
    /// </summary>
    public class ArticleCategoryCommandHandler :
        ICommandHandler<CreateCategoryCommand, int>,
        ICommandHandler<RenameCategoryCommand>,
        ICommandHandler<DeleteCategoryCommand>
    {

        /// <summary>
        /// All loading and saving goes through this repository, and it is the only dependency a
        /// caller can replace, through the second constructor.
        /// </summary>
        private ICategoryRepository _repository;

        /// <summary>
        /// Handed to the Category constructor on create; afterwards the handler only reads
        /// category.Id.
        /// </summary>
        private ICategoryIdGenerator _idGenerator;

        private ICategoryUniqueNameCheck _nameValidator;

        /// <summary>
        /// Konstruktor domyślny klasy ArticleCategoryCommandHandler
        /// </summary>
        public ArticleCategoryCommandHandler() 
        {
            _repository = new CategoryDomainRepository();
            _idGenerator = new CategoryIdGenerator();
            _nameValidator = new CategoryUniqueNameValidator();
        }

        /// <summary>
        /// Konstruktor do wstrzykiwania repozytorium klasy ArticleCategoryCommandHandler
        /// </summary>
        /// <param name="repository">Repozytorium aktualizacji danych kategorii</param>
        public ArticleCategoryCommandHandler(ICategoryRepository repository)
        {
            // Only the repository is injected here; the id generator and name validator are still
            // created inside, so this constructor cannot replace them.
            _repository = repository;
            _idGenerator = new CategoryIdGenerator();
            _nameValidator = new CategoryUniqueNameValidator();
        }


        /// <summary>
        /// Dodanie nowej kategorii
        /// </summary>
        /// <param name="command">Parametry wymagane do stworzenia kategorii</param>
        public int Handle(CreateCategoryCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            // The name is checked before the category is built, so a name already in use fails
            // with InvalidOperationException and nothing reaches the repository.
            if (_nameValidator.CategoryNameExists(command.Name))
            {
                throw new InvalidOperationException("Nazwa Kategorii istnieje");
            }

            Category category = new Category(_idGenerator, command.Name);

            // Any result from Add other than 1 is treated as a failure and raised as a plain
            // Exception.
            if (_repository.Add(category) != 1)
            {
                throw new Exception("Wystapił błąd podczas tworzenia kategorii");
            }

            return category.Id;
        }


        /// <summary>
        /// Zmiana nazwy kategorii
        /// </summary>
        /// <param name="command">Parametry podlegające zmomianie w kategorii</param>
        public void Handle(RenameCategoryCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            // The uniqueness check runs before the lookup, so a name already in use is refused
            // even when the id matches no category.
            if (_nameValidator.CategoryNameExists(command.Name))
            {
                throw new InvalidOperationException("Nazwa Kategorii istnieje");
            }

            Category category = this._repository.Get(command.Id);

            if (category == null)
            {
                throw new Exception("Kategoria nie istnieje");
            }

            // ChangeName only changes the loaded object; the Save below hands it back to the
            // repository.
            category.ChangeName(command.Name);

            this._repository.Save(category);
        }


        /// <summary>
        /// Usunięcie kategorii
        /// </summary>
        /// <param name="command">Polecenie wymagające parametrów do usunięcia kategorii</param>
        public void Handle(DeleteCategoryCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            Category category = this._repository.Get(command.Id);

            if (category == null)
            {
                throw new Exception("Kategoria nie istnije");
            }

            // A delete is applied to the domain object and stored through Save, the same path a
            // rename takes, instead of a separate removal call on the repository.
            category.Delete();

            this._repository.Save(category);
        }

    }
}
