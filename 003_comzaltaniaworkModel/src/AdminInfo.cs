/*
 * Entity recording an admin-side event: who acted (UId, UIp), what happened (Detail) and its
 * Result.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class AdminInfo : BaseInfo
    {
        public string UId { get; set; }
        public string Detail { get; set; }
        public string Result { get; set; }
        public string UIp { get; set; }
    }
}
