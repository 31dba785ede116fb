/*
 * Entity for an about entry tied to a game by integer id, with a title, detail text and a Type
 * code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class AboutInfo : BaseInfo
    {
        public int GameId { get; set; }
        public string Title { get; set; }
        public string Detail { get; set; }
        public int Type { get; set; }
    }
}
