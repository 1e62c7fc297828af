/*
 * Registers the MVC routes when the application starts. Requests for .axd resources are ignored
 * first, then routes stored in the relational database are added through LoadDbRouteSetting. A
 * Home route is mapped last, even when the database load throws, and the exception still reaches
 * the caller. ClearRoutes empties the global table, so calling it and then RegisterRoutes()
 * rebuilds every route.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace H.CoWebSite
{
    // 注意: 有关启用 IIS6 或 IIS7 经典模式的说明，
    // 请访问 http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        #region register CRUD
        /// <summary>
        /// 清除RouteTable中已注册的路由规则。
        /// </summary>
        public static void ClearRoutes()
        {
            RouteTable.Routes.Clear();
        }
        /// <summary>
        /// 基于关系数据库注册路由。
        /// </summary>
        /// <param name="routes"></param>
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            //在此处添加加载的Mvc路由。
            // 数据库中的路由出错时，默认路由仍然注册，异常再交给调用者。
            try { routes.LoadDbRouteSetting(); }
            finally
            {
                // The finally block adds this route after any database routes, so it is matched
                // last. For example, "/News/List" reaches News/List only if no earlier route
                // claims it, and "/" falls back to Home/Index.
                routes.MapRoute(
                  "Home", // 路由名称
                  "{controller}/{action}", // 带有参数的 URL
                  new { controller = "Home", action = "Index" } // 参数默认值
                );
            }
        }
        /// <summary>
        /// Targets the global RouteTable.Routes, which Application_Start fills.
        /// </summary>
        public static void RegisterRoutes()
        {
            RegisterRoutes(RouteTable.Routes);
        }
        #endregion

        protected void Application_Start()
        {
            // 在应用程序启动时运行的代码
            RegisterRoutes();

        }
    }
}
