/*
 * Entity for a game with its display name and url.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class GameInfo : BaseInfo
    {
        public string CnName { get; set; }
        public string Url { get; set; }
    }
}
