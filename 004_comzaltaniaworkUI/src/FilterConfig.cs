/*
 * Applies HandleErrorAttribute to every action, sending unhandled exceptions to the error view
 * when custom errors are enabled.
 */
using System.Web;
using System.Web.Mvc;

namespace com.zaltania.work.UI
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
