/*
 * Entity for a log entry linking game, user and card ids with the caller's UId and UIp, the Before
 * and After text and the Result.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class LogInfo : BaseInfo
    {
        public int GameId { get; set; }
        public int UserId { get; set; }
        public int CardId { get; set; }
        public string UId { get; set; }
        public string UIp { get; set; }
        public string Before { get; set; }
        public string After { get; set; }
        public string Result { get; set; }
    }
}
