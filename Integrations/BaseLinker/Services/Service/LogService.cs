/*
 * Forwards an error entry, made of the function name, description and exception, to ZWInne for
 * storage.
 */
using SelroTro.Zwrotnica;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Services.Service
{
    public class LogService
    {
        public void ZapiszBlad(string funkcja, string opis, Exception ex)
        {
            var service = new ZWInne();

            service.ZapiszBlad(funkcja, opis, ex);
        }
    }
}
