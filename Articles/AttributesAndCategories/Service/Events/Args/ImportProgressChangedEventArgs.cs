/*
 * Carries a progress message and a percentage to ImportProgressChanged subscribers; both are set
 * once in the constructor and cannot change afterwards.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.Events.Args
{
    public class ImportProgressChangedEventArgs : EventArgs
    {
        public string Message { get; }
        public int OpperationProgressPercent { get; }

        public ImportProgressChangedEventArgs(string message, int progressPercent)
        {
            this.Message = message;
            this.OpperationProgressPercent = progressPercent;
        }
    }
}
