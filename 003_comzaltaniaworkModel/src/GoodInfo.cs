/*
 * Entity for a good tied to a user and a game, with name, float price, description and detail.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class GoodInfo : BaseInfo
    {
        public int GameId { get; set; }
        public int UserId { get; set; }
        public string CnName { get; set; }
        public float Price { get; set; }
        public string Descript { get; set; }
        public string Detail { get; set; }
    }
}
