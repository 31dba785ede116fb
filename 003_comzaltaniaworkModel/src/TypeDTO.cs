/*
 * Type shape with GameId as a string; CnName and the Type code match TypeInfo.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class TypeDTO : BaseInfo
    {
        public string GameId { get; set; }
        public string CnName { get; set; }
        public int Type { get; set; }
    }
}
