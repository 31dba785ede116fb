/*
 * Meal shape with GameId as a string and no UserId; the other fields match MealInfo.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class MealDTO : BaseInfo
    {
        public string GameId { get; set; }
        public string CnName { get; set; }
        public string Detail { get; set; }
        public string Descript { get; set; }
        public float Price { get; set; }
    }
}
