/*
 * Entity for an item in a game, carrying an integer TypeId, a float price, two names and two
 * double values.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class ItemInfo : BaseInfo
    {
        public int GameId { get; set; }
        public int TypeId { get; set; }
        public string Name { get; set; }
        public float Price { get; set; }
        public string CnName { get; set; }
        public double MaxValue { get; set; }
        public double OneValue { get; set; }
    }
}
