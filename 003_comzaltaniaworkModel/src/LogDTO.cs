/*
 * Log shape with game, card and user references as strings, plus two DateTime stamps, Createtime
 * and Savetime.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class LogDTO
    {
        /// <summary>
        /// Declares its own key because, unlike the other shapes here, it does not derive from
        /// BaseInfo.
        /// </summary>
        [Key]
        public int Id { get; set; }
        public string GameId { get; set; }
        public string CardId { get; set; }
        public string UId { get; set; }
        public string UIp { get; set; }
        public string Result { get; set; }
        public string Before { get; set; }
        public string After { get; set; }
        public DateTime Createtime { get; set; }
        public DateTime Savetime { get; set; }
    }
}
