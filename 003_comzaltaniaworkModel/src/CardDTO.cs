/*
 * Card shape with GameId as a string and without the UserId, MealId and Detail fields that
 * CardInfo has.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class CardDTO : BaseInfo
    {
        public string GameId { get; set; }
        public string Code { get; set; }
        public int TotalTimes { get; set; }
        public int UseTimes { get; set; }
        public string Descript { get; set; }
    }
}
