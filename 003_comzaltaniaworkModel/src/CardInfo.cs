/*
 * Entity for a card code tied to a user and a game, with its total and used counts.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class CardInfo : BaseInfo
    {
        public int GameId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Nullable, so a card can exist without any meal link.
        /// </summary>
        public int? MealId { get; set; }
        public string Code { get; set; }
        public int TotalTimes { get; set; }
        public int UseTimes { get; set; }
        public string Detail { get; set; }
        public string Descript { get; set; }
    }
}
