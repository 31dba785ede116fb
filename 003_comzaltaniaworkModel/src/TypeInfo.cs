/*
 * Entity naming a type within a game by integer GameId, with an integer Type code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class TypeInfo : BaseInfo
    {
        public int GameId { get; set; }
        public string CnName { get; set; }
        public int Type { get; set; }
    }
}
