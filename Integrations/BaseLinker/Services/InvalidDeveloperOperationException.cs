/*
 * Exception type that carries only a message and adds no fields.
 */
using System;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class InvalidDeveloperOperationException : Exception
    {
        public InvalidDeveloperOperationException(string message) : base(message) { }
    }
}
