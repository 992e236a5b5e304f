/*
 * Schedule for one company location, keyed by CompanyId, with one free-text string per weekday.
 * Nothing here parses or checks those strings.
 */
namespace ZensaNex.CydeLio.App.Models
{
    public class MedicalScheduleModel
    {
        public int CompanyId { get; set; }

        public string TradeName { get; set; }

        public string LocationName { get; set; }

        public string Monday { get; set; }

        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }

    }
}
