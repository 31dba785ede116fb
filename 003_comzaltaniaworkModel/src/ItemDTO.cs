/*
 * Item shape with GameId and TypeId as strings in place of the integer keys ItemInfo uses; the
 * remaining fields match.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class ItemDTO : BaseInfo
    {
        public string GameId { get; set; }
        public string TypeId { get; set; }
        public string Name { get; set; }
        public float Price { get; set; }
        public string CnName { get; set; }
        public double MaxValue { get; set; }
        public double OneValue { get; set; }
    }
}
