/*
 * Maps URLs to controller actions, trying routes in order, so GameInfo/ and About/ paths match
 * before the generic default.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace com.zaltania.work.UI
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // "GameInfo/X" reaches Game's action X, defaulting to SearchList. The url has no {id},
            // so the id default never binds.
            routes.MapRoute(
    name: "Game",
    url: "GameInfo/{Action}",
    defaults: new { controller = "Game", Action = "SearchList", id = UrlParameter.Optional }
    );
            routes.MapRoute(
    name: "about",
    url: "About/{Action}",
    defaults: new { controller = "About", Action = "SearchList", id = UrlParameter.Optional }
    );
            routes.MapRoute(
    name: "Default",
    url: "{controller}/{action}/{id}",
    defaults: new { controller = "Admin", action = "Index", id = UrlParameter.Optional }
    );
        }
    }
}
