// Stand-in for the ERP's global settings (SelroTro.Ogolne.CLOgolne), the eNova members: the
// RabbitMQ broker and the eNova REST API, read from the program's appSettings.
using System.Configuration;

namespace SelroTro.Ogolne
{
    public partial class CLOgolne
    {
        public static string EnovaRabbitAddress { get; set; } = ConfigurationManager.AppSettings["EnovaRabbitAddress"];
        public static int EnovaRabbitPort { get; set; } = int.Parse(ConfigurationManager.AppSettings["EnovaRabbitPort"] ?? "5672");
        public static string EnovaRabbitVHost { get; set; } = ConfigurationManager.AppSettings["EnovaRabbitVHost"];
        public static string EnovaRabbitUsername { get; set; } = ConfigurationManager.AppSettings["EnovaRabbitUsername"];
        public static string EnovaRabbitPassword { get; set; } = ConfigurationManager.AppSettings["EnovaRabbitPassword"];
        public static string EnovaAPIAddress { get; set; } = ConfigurationManager.AppSettings["EnovaAPIAddress"];
        public static string EnovaAPIToken { get; set; } = ConfigurationManager.AppSettings["EnovaAPIToken"];
    }
}
