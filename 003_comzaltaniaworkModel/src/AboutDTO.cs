/*
 * Carries an about entry with the game reference as a string, unlike AboutInfo's integer GameId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class AboutDTO : BaseInfo
    {
        public string GameId { get; set; }
        public string Title { get; set; }
        public string Detail { get; set; }
        public int Type { get; set; }
    }
}
