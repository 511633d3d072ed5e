/*
 * Lists the order processing stages 0 to 5 in sequence, each with a Polish label. Error sits at
 * 1000, apart from the stages, and 0, the default, means not set or not confirmed.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Attributes;

namespace GALBEVIA.Integrations.BaseLinker.Common.Enums
{
    public enum OrderProcessingState
    {
        [EnumStringValue("Nie potwierdzone")] NotSetOrNotConfirmed = 0,
        [EnumStringValue("Nowe")] New = 1,
        [EnumStringValue("Rezerwacja")] Reservation = 2,
        [EnumStringValue("W przetwarzaniu")] InProcessig = 3,
        [EnumStringValue("Przygotowane do wysyłki")] PreparedToSend = 4,
        [EnumStringValue("Wysłane")] Sent = 5,
        [EnumStringValue("Błąd przetwrzania")] Error = 1000
    }
}
