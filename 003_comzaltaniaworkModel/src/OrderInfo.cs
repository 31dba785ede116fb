/*
 * Entity for an order linking a user, a good and a game with the total paid and detail text.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class OrderInfo : BaseInfo
    {
        public int GameId { get; set; }
        public int UserId { get; set; }
        public int GoodId { get; set; }
        public float TotalPay { get; set; }
        public string Detail { get; set; }
    }
}
