/*
 * Groups permission entries under one category name; each Power carries a display name, a url and
 * a string id.
 */
using System.Collections.Generic;

namespace com.zaltania.work.Model.DTO
{
    public class Powers
    {
        public string name { get; set; }//权限分类名称
        public List<Power> powers { get; set; }
    }

    public class Power
    {
        public string name { get; set; }
        public string url { get; set; }
        public string id { get; set; }
    }
}
