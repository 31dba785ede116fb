/*
 * Order shape with GameId and GoodId as strings and no UserId, unlike OrderInfo.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class OrderDTO : BaseInfo
    {
        public string GameId { get; set; }
        public string GoodId { get; set; }
        public float TotalPay { get; set; }
        public string Detail { get; set; }
    }
}
