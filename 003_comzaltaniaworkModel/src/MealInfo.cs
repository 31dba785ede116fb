/*
 * Entity for a meal tied to a user and a game, with name, detail, description and float price.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class MealInfo : BaseInfo
    {
        public int GameId { get; set; }
        public int UserId { get; set; }
        public string CnName { get; set; }
        public string Detail { get; set; }
        public string Descript { get; set; }
        public float Price { get; set; }
    }
}
