/*
 * Entity pairing a blacklisted UId with a text description.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class BlackInfo : BaseInfo
    {
        public string UId { get; set; }
        public string Descript { get; set; }
    }
}
