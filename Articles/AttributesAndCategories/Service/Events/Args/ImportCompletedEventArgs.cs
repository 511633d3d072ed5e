/*
 * Carries the final status text of one import run to ImportCompleted subscribers; the text is
 * fixed at construction.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.Events.Args
{
    public class ImportCompletedEventArgs : EventArgs
    {
        public string Message { get; }

        public ImportCompletedEventArgs(string message)
        {
            Message = message;
        }
    }
}
